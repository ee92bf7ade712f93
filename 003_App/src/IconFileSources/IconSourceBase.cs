using Newtonsoft.Json;

namespace IconFileSources
{
	/// <summary>An icon taken from a file: the file's path.</summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class IconSourceBase
	{
		[JsonProperty(PropertyName = "Path")]
		public string Path { get; set; }
	}
}
