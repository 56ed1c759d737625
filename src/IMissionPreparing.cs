/// <summary>
/// Pairs StartMission and FinishMission hooks for objects set up around a mission.
/// </summary>
public interface IMissionPreparing
{
  void StartMission();

  void FinishMission();
}
