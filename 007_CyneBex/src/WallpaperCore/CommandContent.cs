using Newtonsoft.Json;

namespace WallpaperCore
{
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
