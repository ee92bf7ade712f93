using Newtonsoft.Json;

namespace ShellIntegration
{
    /// <summary>
    /// One finding in a ServerResponse: its kind and the message to show.
    /// </summary>
    public class CheckResult
    {
        [JsonProperty("Kind")]
        private ItemKind kind;

        [JsonProperty("Message")]
        private string message;

        public CheckResult(ItemKind kind, string message)
        {
            this.kind = kind;
            this.message = message;
        }

        public ItemKind GetKind() => kind;
        public string GetMessage() => message;
    }
}
