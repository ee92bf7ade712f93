using Newtonsoft.Json;

namespace OverlayIconLibrary
{
    /// <summary>
    /// The overlay a path shows, as the command-line helper records it.
    /// </summary>
    public class IconRecord
    {
        [JsonProperty("Path")]
        public string Path { get; set; }

        [JsonProperty("Mode")]
        public IconId IconId { get; set; }
    }
}
