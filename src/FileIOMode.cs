/// <summary>
/// Chooses the XML or binary file format; XML is the default value, 0.
/// </summary>
public enum FileIOMode
{
    XML,
    Binary,
}
