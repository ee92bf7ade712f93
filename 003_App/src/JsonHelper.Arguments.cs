using Newtonsoft.Json;

public static partial class JsonHelper
{
	public static string Serialize(object value, bool indented)
	{
		return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
	}

	/// <summary>The object a decoded command-line argument holds as JSON.</summary>
	public static T FromArgument<T>(string argument)
	{
		return Deserialize<T>(argument);
	}
}
