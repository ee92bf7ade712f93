using Newtonsoft.Json;
using O2mVOyFVFqopseZW0Hi;

namespace MZZAMktj9WiCQ0SMfIm
{
    /// <summary>
    /// A path the program gave an overlay, with the overlay's category (overlays.json).
    /// </summary>
    public class ImageIdItem : RecordItem
    {
        [JsonProperty("Category")]
        public int Category { get; set; }

        [JsonProperty("IconType")]
        public IconType2 IconType { get; set; }

        public IconType2 GetIconType() => IconType;
    }
}
