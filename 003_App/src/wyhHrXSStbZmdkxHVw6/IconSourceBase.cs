using Newtonsoft.Json;

namespace wyhHrXSStbZmdkxHVw6
{
	/// <summary>An icon taken from a file: the file's path.</summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class IconSourceBase
	{
		[JsonProperty(PropertyName = "Path")]
		public string Path { get; set; }
	}
}
