using Newtonsoft.Json;

namespace NA5B69pu0XaHgH4Uh6H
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
