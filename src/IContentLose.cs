/// <summary>
/// Declares one parameterless OnContentLose callback for implementers.
/// </summary>
public interface IContentLose
{
  void OnContentLose();
}
