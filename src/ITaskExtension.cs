/// <summary>
/// Pairs StartTask and FinishTask hooks around one task.
/// </summary>
public interface ITaskExtension
{
  void StartTask();

  void FinishTask();
}
