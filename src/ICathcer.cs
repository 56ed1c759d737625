/// <summary>
/// Exposes a single read-only IsCatched flag.
/// </summary>
public interface ICathcer
{
  bool IsCatched { get; }
}
