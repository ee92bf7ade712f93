using System.Collections.Generic;
using Newtonsoft.Json;

namespace CyneBex.Common
{
    /// <summary>
    /// A menu command for the selected paths: create from a template or an action, or open the
    /// containing folder.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ShellCommand
    {
        [JsonProperty("Command")]
        public string Command { get; set; }

        [JsonProperty("Paths")]
        public List<string> Paths { get; set; }

        [JsonProperty("Source")]
        public string Source { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Kind")]
        public ActionKind Kind { get; set; }
    }
}
