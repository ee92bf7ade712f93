using System.Collections.Generic;
using Newtonsoft.Json;

namespace ShellIntegration
{
    /// <summary>
    /// The helper's answer to one RegistryCommandBuilder, matched to it by RequestId.
    /// </summary>
    public class ServerResponse
    {
        [JsonProperty("RequestId")]
        private string requestId;

        [JsonProperty("Success")]
        private bool success;

        [JsonProperty("CheckResults")]
        private List<CheckResult> checkResults;

        public ServerResponse(string requestId, bool success, List<CheckResult> checkResults)
        {
            this.requestId = requestId;
            this.success = success;
            this.checkResults = checkResults;
        }

        public string GetRequestId() => requestId;
        public bool IsSuccess() => success;
        public List<CheckResult> GetCheckResults() => checkResults;
    }
}
