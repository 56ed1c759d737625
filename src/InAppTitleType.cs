/// <summary>
/// Title lengths for a shop item: None, Short or Normal.
/// </summary>
public enum InAppTitleType
{
  None,
  Short,
  Normal,
}
