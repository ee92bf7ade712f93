public static partial class JsonHelper
{
	/// <summary>
	/// A copy of the value as another type with the same JSON fields.
	/// </summary>
	public static T ConvertTo<T>(object value)
	{
		return Deserialize<T>(Serialize(value));
	}
}
