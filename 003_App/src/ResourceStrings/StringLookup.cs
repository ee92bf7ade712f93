// Another call form of the hidden-string stand-in (see StringTable.cs).
namespace ResourceStrings
{
	public static class StringLookup
	{
		public static string GetString(int id) => StringTable.Get(id);

		public static string WIT2yC6TF0m(int id) => StringTable.Get(id);

		public static string Get(int id) => StringTable.Get(id);
	}
}
