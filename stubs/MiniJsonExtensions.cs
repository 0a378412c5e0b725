// Stand-in for the MiniJSON plug-in's extensions that the game saves with: a plain replacement
// that hands the work to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class MiniJsonExtensions
{
    public static string toJson(this List<object> list)
    {
        return JsonSerializer.Serialize(list);
    }

    // JSON objects come back as Dictionary<string, object>, arrays as List<object>, whole numbers
    // as long; anything but an array gives null.
    public static List<object> arrayListFromJson(this string json)
    {
        using (JsonDocument document = JsonDocument.Parse(json))
            return FromJson(document.RootElement) as List<object>;
    }

    static object FromJson(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Array:
                return element.EnumerateArray().Select(FromJson).ToList();
            case JsonValueKind.Object:
                return element.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value));
            case JsonValueKind.Number:
                return element.TryGetInt64(out long l) ? l : element.GetDouble();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
