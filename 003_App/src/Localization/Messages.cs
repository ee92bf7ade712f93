// Another call form of the hidden-string stand-in (see ResourceStrings/StringTable.cs).
namespace Localization
{
	public static class Messages
	{
		public static string Q6ZWDgSF1v(int id) => ResourceStrings.StringTable.Get(id);

		public static string GetString(int id) => ResourceStrings.StringTable.Get(id);

		public static string Get(int id) => ResourceStrings.StringTable.Get(id);
	}
}
