using CyneBex.Common.Models;

namespace SettingsStore
{
    /// <summary>
    /// The settings the icon engine reads, at the main program's defaults: icons are kept beside
    /// the item, no VIP effect, no extension check.
    /// </summary>
    public class AppSettings
    {
        private static readonly AppSettings instance = new AppSettings();

        private IconLocalType saveMode = IconLocalType.OriginalPath;
        private string hideLocalDir = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Icons");
        private bool vipEffectEnabled;
        private bool checkExtensions;

        public static AppSettings GetInstance() => instance;
        public AppSettings GetOptions() => this;
        public AppSettings GetLocalSetting() => this;
        public IconLocalType GetSaveMode() => saveMode;
        public string GetHideLocalDir() => hideLocalDir;
        public bool GetVipEffectEnabled() => vipEffectEnabled;
        public bool GetCheckExtensions() => checkExtensions;
    }
}
