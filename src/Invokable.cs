/// <summary>
/// Delegate type for any parameterless method that returns void.
/// </summary>
public delegate void Invokable();
