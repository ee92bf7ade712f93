using System.Collections.Generic;
using Newtonsoft.Json;

namespace ShellIntegration
{
    /// <summary>
    /// One request to the command-line helper (Colors.exe). The JSON names are the helper's option
    /// names, so the helper reads the same JSON as its options.
    /// </summary>
    public class RegistryCommandBuilder
    {
        [JsonProperty("CmdType")]
        private string cmdType;

        [JsonProperty("CmdLine")]
        private string cmdLine;

        [JsonProperty("RequestId")]
        private string requestId;

        [JsonProperty("Install")]
        private IEnumerable<string> enableItems;

        [JsonProperty("UnInstall")]
        private IEnumerable<string> disableItems;

        [JsonProperty("Data")]
        private IEnumerable<string> extensionList;

        [JsonProperty("BuiltIn")]
        private IEnumerable<string> builtinEnableItems;

        [JsonProperty("UnBuiltIn")]
        private IEnumerable<string> builtinDisableItems;

        [JsonProperty("RepairFile")]
        private IEnumerable<string> removePaths;

        [JsonProperty("DeleteOverlay")]
        private string newFileHash;

        [JsonProperty("AutoRun")]
        private int autoRunState;

        [JsonProperty("RestartExplorer")]
        private int restartExplorerState;

        [JsonProperty("Paths")]
        private IEnumerable<string> paths;

        [JsonProperty("Default")]
        private bool isDefault;

        [JsonProperty("Style")]
        private string style;

        [JsonProperty("StyleName")]
        private string styleName;

        [JsonProperty("Overlay")]
        private int overlay = -1;

        public string GetCmdType() => cmdType;
        public void SetCmdType(string value) => cmdType = value;
        public string GetCmdLine() => cmdLine;
        public void SetCmdLine(string value) => cmdLine = value;
        public string GetRequestId() => requestId;
        public void SetRequestId(string value) => requestId = value;
        public void SetEnableItems(IEnumerable<string> value) => enableItems = value;
        public void SetDisableItems(IEnumerable<string> value) => disableItems = value;
        public void SetExtensionList(IEnumerable<string> value) => extensionList = value;
        public IEnumerable<string> GetBuiltinEnableItems() => builtinEnableItems;
        public void SetBuiltinEnableItems(IEnumerable<string> value) => builtinEnableItems = value;
        public IEnumerable<string> GetBuiltinDisableItems() => builtinDisableItems;
        public void SetBuiltinDisableItems(IEnumerable<string> value) => builtinDisableItems = value;
        public void SetRemovePaths(IEnumerable<string> value) => removePaths = value;
        public void SetNewFileHash(string value) => newFileHash = value;
        public void SetAutoRunState(int value) => autoRunState = value;
        public void SetRestartExplorerState(int value) => restartExplorerState = value;
        public void SetPaths(IEnumerable<string> value) => paths = value;
        public void SetDefault(bool value) => isDefault = value;
        public void SetStyle(string value) => style = value;
        public void SetStyleName(string value) => styleName = value;
        public void SetOverlay(int value) => overlay = value;

        public string Describe()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
