using Newtonsoft.Json;

namespace CyneBex.Common
{
    /// <summary>
    /// A path that the program gave an overlay, with the overlay's category.
    /// </summary>
    public class OverlayRecord : IPathProvider
    {
        [JsonProperty("Path")]
        public string Path { get; set; }

        [JsonProperty("Category")]
        public int Category { get; set; }

        [JsonProperty("Time")]
        public long Time { get; set; }

        public string GetPath() => Path;

        public long GetSortKey() => Time;

        public int GetCategory() => Category;
    }
}
