// Stands in for MiniJSON, a small public JSON script the client carried: decode into Hashtable /
// ArrayList / string / double / bool, encode dictionaries, lists and plain values. Parsing is System.Text.Json's.
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class MiniJSON
{
    /// <summary>A JSON object comes back as a Hashtable, an array as an ArrayList; bad text gives null.</summary>
    public static object jsonDecode(string json)
    {
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return Convert(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    public static string jsonEncode(object json)
    {
        StringBuilder sb = new StringBuilder();
        Encode(json, sb);
        return sb.ToString();
    }

    private static void Encode(object value, StringBuilder sb)
    {
        switch (value)
        {
            case null: sb.Append("null"); break;
            case string s: sb.Append(JsonSerializer.Serialize(s)); break;
            case bool b: sb.Append(b ? "true" : "false"); break;
            case IDictionary dict:
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Encode(entry.Key.ToString(), sb);
                    sb.Append(':');
                    Encode(entry.Value, sb);
                }
                sb.Append('}');
                break;
            case IEnumerable items:
                sb.Append('[');
                bool firstItem = true;
                foreach (object item in items)
                {
                    if (!firstItem) sb.Append(',');
                    firstItem = false;
                    Encode(item, sb);
                }
                sb.Append(']');
                break;
            case System.IFormattable number: sb.Append(number.ToString(null, CultureInfo.InvariantCulture)); break;
            // Any other object is written as its ToString() text in quotes. The public MiniJSON
            // fails on a type it can't serialize, and its jsonEncode then returns null.
            default: Encode(value.ToString(), sb); break;
        }
    }
}
