// Stand-in for the MiniJSON helper: jsonDecode gives a Hashtable for an object (ArrayList, string,
// double, bool or null inside) and toJson() writes a string dictionary; both hand on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

public static class MiniJSON
{
    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Decode(document.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object Decode(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    table[p.Name] = Decode(p.Value);
                }
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Decode(item));
                }
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}

public static class MiniJsonExtensions
{
    public static string toJson(this Dictionary<string, string> values)
    {
        return JsonSerializer.Serialize(values);
    }
}
