using Newtonsoft.Json;

namespace DebugSupport
{
    /// <summary>
    /// A saved message counter: how many messages were logged against how many may be.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Logger
    {
        [JsonProperty("Count")]
        private int count;

        [JsonProperty("Limit")]
        private int limit;

        public bool HasReachLimit() => count >= limit;
    }
}
