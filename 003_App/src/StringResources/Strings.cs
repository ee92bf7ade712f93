// Another call form of the hidden-string stand-in (see ResourceStrings/StringTable.cs).
namespace StringResources
{
	public static class Strings
	{
		public static string Get(int id) => ResourceStrings.StringTable.Get(id);
	}
}
