/*
 * Decodes a JSON text into plain objects: an object is a Dictionary<string,object>, an array a
 * List<object>, a number a double, then string, bool or null. The parsing is System.Text.Json's.
 */
using System.Collections.Generic;
using System.Text.Json;

public class MiniJSON_InAPP {

	public static object jsonDecode(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json)) {
			return toObject(doc.RootElement);
		}
	}

	private static object toObject(JsonElement element)
	{
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			Dictionary<string, object> table = new Dictionary<string, object>();
			foreach (JsonProperty property in element.EnumerateObject()) {
				table[property.Name] = toObject(property.Value);
			}
			return table;
		case JsonValueKind.Array:
			List<object> list = new List<object>();
			foreach (JsonElement item in element.EnumerateArray()) {
				list.Add(toObject(item));
			}
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
