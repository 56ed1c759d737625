/// <summary>
/// Plain record pairing an achievement asset with earned flag, count and fraction.
/// </summary>
public class AchievementData {
    public AchievementInfo Info = null;
    public bool Earned = false;
    public int Value = 0;
    public float Percent = 0.0f;

}
