using OverlayIconLibrary;
using Newtonsoft.Json;

namespace CyneBex.Common
{
    /// <summary>
    /// One saved overlay type and whether its overlay handler is in use.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class IconOverlayEntry
    {
        [JsonProperty("Type")]
        private IconId iconOverlayType;

        [JsonProperty("Active")]
        private bool active;

        public IconId GetIconOverlayType() => iconOverlayType;
        public void SetIconOverlayType(IconId value) => iconOverlayType = value;
        public bool IsEnabled() => active;
        public void SetActive(bool value) => active = value;
    }
}
