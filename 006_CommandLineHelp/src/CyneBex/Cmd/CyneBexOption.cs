using System.Collections.Generic;
using CommandLine;

namespace CyneBex.Cmd
{
    /// <summary>
    /// The helper's options: every one that ContextMenuHandler.Execute reads.
    /// </summary>
    public class CyneBexOption
    {
        [Option("winservice", Default = 0)]
        public int WinService { get; set; }

        [Option("autorun", Default = 0)]
        public int AutoRun { get; set; }

        [Option("install")]
        public IEnumerable<string> Install { get; set; }

        [Option("uninstall")]
        public IEnumerable<string> UnInstall { get; set; }

        [Option("data")]
        public IEnumerable<string> Data { get; set; }

        [Option("paths")]
        public IEnumerable<string> Paths { get; set; }

        [Option("default")]
        public bool Default { get; set; }

        [Option("style")]
        public string Style { get; set; }

        [Option("stylename")]
        public string StyleName { get; set; }

        [Option("overlay", Default = -1)]
        public int Overlay { get; set; }

        [Option("builtin")]
        public IEnumerable<string> BuiltIn { get; set; }

        [Option("unbuiltin")]
        public IEnumerable<string> UnBuiltIn { get; set; }

        [Option("repairfile")]
        public IEnumerable<string> RepairFile { get; set; }

        [Option("deleteoverlay")]
        public string DeleteOverlay { get; set; }

        [Option("filename")]
        public string FileName { get; set; }
    }
}
