// Stand-in for the hidden string table that is not part of these sources: it decodes nothing,
// holds no text and reads no resource; every id gives the placeholder "S" + id.
namespace ResourceStrings
{
	public static class StringTable
	{
		public static string Get(int id)
		{
			return "S" + id;
		}

		public static string GetString(int id) => Get(id);

		public static string dlkG5CVw4QA(int id) => Get(id);

		public static string GetLocalization(int id) => Get(id);
	}
}
