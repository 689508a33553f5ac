/// <summary>
/// Handler signature that takes a message string when a connection drops.
/// </summary>
public delegate void DISCONNECT(string msg);
