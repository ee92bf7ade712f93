using System.Collections.Generic;
using Newtonsoft.Json;

namespace CyneBex.Common
{
    /// <summary>
    /// A request from the shell extension to the main program: show a page, refresh or apply.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class CommandRequest
    {
        [JsonProperty("Task")]
        private MessageKind task;

        [JsonProperty("ShowAbout")]
        private bool showAbout;

        [JsonProperty("TargetKind")]
        private TargetKind targetKind;

        [JsonProperty("Paths")]
        private List<string> paths;

        [JsonProperty("IsNeedRefresh")]
        private bool isNeedRefresh;

        public MessageKind GetTask() => task;
        public void SetTask(MessageKind value) => task = value;
        public void SetMessageKind(MessageKind value) => SetTask(value);
        public bool GetShowAbout() => showAbout;
        public void SetShowAbout(bool value) => showAbout = value;
        public TargetKind GetTargetKind() => targetKind;
        public void SetTargetKind(TargetKind value) => targetKind = value;
        public List<string> GetPaths() => paths;
        public void SetPaths(List<string> value) => paths = value;
        public bool GetIsNeedRefresh() => isNeedRefresh;
        public void SetIsNeedRefresh(bool value) => isNeedRefresh = value;
    }
}
