/// <summary>
/// Delegate type for a callback taking no arguments and returning nothing.
/// </summary>
public delegate void BuffOnUpdate();
