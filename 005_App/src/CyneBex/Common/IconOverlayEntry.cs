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
        private ActionKind iconOverlayType;

        [JsonProperty("Active")]
        private bool active;

        public ActionKind GetIconOverlayType() => iconOverlayType;
        public void SetIconOverlayType(ActionKind value) => iconOverlayType = value;
        public bool IsEnabled() => active;
        public void SetActive(bool value) => active = value;
    }
}
