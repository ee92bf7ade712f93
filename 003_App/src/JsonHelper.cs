using Newtonsoft.Json;

/// <summary>JSON text of an object and back (other call forms may be added in partial files).</summary>
public static partial class JsonHelper
{
	public static string Serialize(object value)
	{
		return JsonConvert.SerializeObject(value);
	}

	public static T Deserialize<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}
}
