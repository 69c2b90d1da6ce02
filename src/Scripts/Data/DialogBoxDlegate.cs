/// <summary>
/// Delegate type for a parameterless method with no return value.
/// </summary>
public delegate void DialogBoxDlegate();
