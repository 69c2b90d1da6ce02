/// <summary>
/// Delegate type for a method that takes no arguments and returns void.
/// </summary>
public delegate void DehaviorDele();
