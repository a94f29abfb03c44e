// Stand-in for the game's JSON helper: parses a JSON text with System.Text.Json into plain
// collections (objects -> Hashtable, arrays -> ArrayList, numbers -> double, strings, bools, null).
using System.Collections;
using System.Text.Json;

public static class JSON
{
	// The object the text holds; null when the text is not JSON or holds no object.
	public static Hashtable ParseJSON(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return ToValue(doc.RootElement) as Hashtable;
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object ToValue(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				table[p.Name] = ToValue(p.Value);
			}
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray())
			{
				list.Add(ToValue(item));
			}
			return list;
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
