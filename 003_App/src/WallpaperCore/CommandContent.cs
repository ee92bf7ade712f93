using Newtonsoft.Json;

namespace WallpaperCore
{
	/// <summary>
	/// One video of a wallpaper command, as the main program writes it and the player reads it.
	/// </summary>
	public class CommandContent
	{
		[JsonProperty("content_id")]
		public string ContentId { get; set; }

		[JsonProperty("path")]
		public string Path { get; set; }

		[JsonProperty("frame_size")]
		public string FrameSize { get; set; }
	}
}
