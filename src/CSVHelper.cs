using System.Collections.Generic;
using System.Text;

/// <summary>
/// The rows of a CSV text, each split into its fields. Every line is a data row (the callers parse
/// row 0 as data, so there is no header); blank lines are skipped and null text gives no rows.
/// A field in double quotes may hold commas, and "" inside it stands for one quote.
/// </summary>
public class CSVHelper : List<string[]>
{
    public CSVHelper(string text)
    {
        if (text == null)
        {
            return;
        }
        foreach (string raw in text.TrimStart('\uFEFF').Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            if (line.Trim().Length > 0)
            {
                Add(SplitLine(line));
            }
        }
    }

    private static string[] SplitLine(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"')
                {
                    field.Append(c);
                }
                else if (i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else
                {
                    quoted = false;
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Length = 0;
            }
            else
            {
                field.Append(c);
            }
        }
        fields.Add(field.ToString());
        return fields.ToArray();
    }
}
