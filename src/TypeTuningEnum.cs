/// <summary>
/// Tuning categories Bumper and Color, matching NameTuningEnum's two halves.
/// </summary>
public enum TypeTuningEnum
{
  Bumper = 0,
  Color = 1,
}
