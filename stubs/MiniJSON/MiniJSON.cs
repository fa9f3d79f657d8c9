// Stand-in for the MiniJSON plug-in: JSON text to and from Hashtable, ArrayList, string, double, bool
// and null. System.Text.Json does the reading and writing.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
	public static string jsonEncode(object _json)
	{
		return JsonSerializer.Serialize(_json);
	}

	/// <summary>
	/// Null for text that is not JSON.
	/// </summary>
	public static object jsonDecode(string _json)
	{
		try
		{
			using (JsonDocument _document = JsonDocument.Parse(_json))
			{
				return ToValue(_document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object ToValue(JsonElement _element)
	{
		switch (_element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable _table = new Hashtable();
				foreach (JsonProperty _property in _element.EnumerateObject())
				{
					_table[_property.Name] = ToValue(_property.Value);
				}
				return _table;
			case JsonValueKind.Array:
				ArrayList _list = new ArrayList();
				foreach (JsonElement _item in _element.EnumerateArray())
				{
					_list.Add(ToValue(_item));
				}
				return _list;
			case JsonValueKind.String:
				return _element.GetString();
			case JsonValueKind.Number:
				return _element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
