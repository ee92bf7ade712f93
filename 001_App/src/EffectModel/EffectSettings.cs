using System.Collections.Generic;

namespace EffectModel
{
    /// <summary>
    /// The start settings of the program, passed as encoded JSON on its command line or over the
    /// message bus to a running instance.
    /// </summary>
    public class EffectSettings
    {
        public LaunchLevel LaunchLevel { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public string Argument { get; set; }

        public bool ShowWindow { get; set; }

        public bool ShowAbout { get; set; }

        public bool OnlyUpdateBoot { get; set; }

        public bool BatchMode { get; set; }

        public bool OpenDrag { get; set; }

        public List<string> Paths { get; set; } = new List<string>();

        public List<string> AppDataDir { get; set; } = new List<string>();

        public List<string> IllustrationFiles { get; set; } = new List<string>();

        public LaunchLevel GetLaunchLevel() => LaunchLevel;

        public void SetLaunchLevel(LaunchLevel value) => LaunchLevel = value;

        public LaunchMode GetLaunchMode() => LaunchMode;

        public void SetLaunchMode(LaunchMode value) => LaunchMode = value;

        public LaunchMode GetClipboardFlag() => LaunchMode;

        public LaunchMode GetVerificationType() => LaunchMode;

        public string GetArgument() => Argument;

        public bool GetShowWindow() => ShowWindow;

        public bool GetShowAbout() => ShowAbout;

        public void SetShowWindow(bool value) => ShowWindow = value;

        public void SetOnlyUpdateBoot(bool value) => OnlyUpdateBoot = value;

        public void SetBatchMode(bool value) => BatchMode = value;

        public void SetOpenDrag(bool value) => OpenDrag = value;

        public void SetPaths(List<string> value) => Paths = value;

        public void UpdatePaths(List<string> value) => Paths = value;

        public List<string> GetTargetPaths() => Paths;

        public List<string> GetSelectedPaths() => Paths;

        public List<string> GetSelectFilePaths() => Paths;

        public void SetAppDataDir(List<string> value) => AppDataDir = value;

        public List<string> GetAppDataDir() => AppDataDir;

        public List<string> GetIllustrationFiles() => IllustrationFiles;
    }
}
