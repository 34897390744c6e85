using System;
using System.Collections;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// JSON in and out of the plain collection types the game uses: objects are Hashtable, arrays
/// ArrayList, numbers double, plus string, bool and null. The parsing and writing is the
/// framework's; this class only maps the types.
/// </summary>
public class BBJSONParser {
	
	/// <summary>
	/// Returns null when the text is not valid JSON.
	/// </summary>
	public static object JsonDecode( string json ) {
		try {
			using (JsonDocument document = JsonDocument.Parse( json )) {
				return valueFromElement( document.RootElement );
			}
		}
		catch (JsonException) {
			return null;
		}
	}
	
	public static string JsonEncode( object json ) {
		JsonNode node = nodeFromValue( json );
		if (node == null) {
			return "null";
		}
		return node.ToJsonString();
	}
	
	private static object valueFromElement( JsonElement element ) {
		switch (element.ValueKind) {
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject()) {
					table[property.Name] = valueFromElement( property.Value );
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray()) {
					list.Add( valueFromElement( item ) );
				}
				return list;
			case JsonValueKind.Number:
				return element.GetDouble();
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
	
	private static JsonNode nodeFromValue( object value ) {
		if (value == null) {
			return null;
		}
		if (value is string) {
			return JsonValue.Create( (string)value );
		}
		if (value is bool) {
			return JsonValue.Create( (bool)value );
		}
		if (value is IDictionary) {
			JsonObject obj = new JsonObject();
			foreach (DictionaryEntry entry in (IDictionary)value) {
				obj[(string)entry.Key] = nodeFromValue( entry.Value );
			}
			return obj;
		}
		if (value is IEnumerable) {
			JsonArray array = new JsonArray();
			foreach (object item in (IEnumerable)value) {
				array.Add( nodeFromValue( item ) );
			}
			return array;
		}
		return JsonValue.Create( Convert.ToDouble( value, CultureInfo.InvariantCulture ) );
	}
}
