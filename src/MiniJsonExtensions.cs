/*
 * Encodes a string-to-string dictionary as JSON text through MiniJSON.
 */
using System.Collections.Generic;

public class MiniJsonExtensions
{
    public static string toJson(Dictionary<string, string> dict)
    {
        return MiniJSON.jsonEncode(dict);
    }
}
