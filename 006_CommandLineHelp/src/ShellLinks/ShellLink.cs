using Newtonsoft.Json;
using ShellEntries;

namespace ShellLinks
{
    /// <summary>
    /// A folder's entry; its tag marks icons made with the VIP effect.
    /// </summary>
    public class ShellLink : ShellEntry
    {
        [JsonProperty("Tag")]
        private string tag;

        public void SetTag(string tag) => this.tag = tag;
    }
}
