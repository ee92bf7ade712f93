using Newtonsoft.Json;
using StyledPathRecords;

namespace OverlayPathRecords
{
    /// <summary>
    /// A path the program gave an overlay, with the overlay's category (overlays.json), which is the
    /// overlay's icon type.
    /// </summary>
    public class ImageIdItem : RecordItem
    {
        [JsonProperty("Category")]
        public int Category { get; set; }

        [JsonIgnore]
        public IconType2 IconType => (IconType2)Category;

        public IconType2 GetIconType() => IconType;
    }
}
