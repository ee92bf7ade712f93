// Other call forms of the hidden-string stand-in (see ResourceStrings/StringTable.cs).
public static class LookupStrings
{
	public static string Get(int id) => ResourceStrings.StringTable.Get(id);
}

public static class EncodedStrings
{
	public static string Get(int id) => ResourceStrings.StringTable.Get(id);
}
