using System.Collections.Generic;

/// <summary>
/// The game's texts (FileConfig.StringData), indexed by EStrings values; the loader fills the list.
/// </summary>
public class StringHelper
{
    public static List<string> gameStrings = new List<string>();
}
