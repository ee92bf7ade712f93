using OverlayScopes;
using Newtonsoft.Json;
using ShellEntries;

namespace CyneBex.Common.Models
{
    /// <summary>
    /// A path's overlay: the overlay scope it shows and the style that set it.
    /// </summary>
    public class StyleModel : ShellEntry
    {
        [JsonProperty("Mode")]
        public ScopeKind Mode { get; set; }

        [JsonProperty("Category")]
        private int Category => (int)Mode;
    }
}
