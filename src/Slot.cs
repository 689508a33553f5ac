/// <summary>
/// Handler signature that takes any number of untyped arguments as an object array.
/// </summary>
public delegate void Slot(params object[] parameters);
