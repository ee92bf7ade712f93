using AppPreferences;
using CyneBex.Common.Models;

namespace SettingsStore
{
    /// <summary>
    /// The main program's settings (its AppConfig, read fresh from the settings file) as the icon
    /// engine asks for them.
    /// </summary>
    public class AppSettings
    {
        private readonly AppConfig config;

        private AppSettings(AppConfig config)
        {
            this.config = config;
        }

        public static AppSettings GetInstance() => new AppSettings(SettingsPersistence.SettingsStore.LoadSettings().SystemSetting);
        public AppSettings GetOptions() => this;
        public AppSettings GetLocalSetting() => this;
        public IconLocalType GetSaveMode() => config.IconLocalType;
        public string GetHideLocalDir() => config.OwnerIconCachePath;
        public bool GetVipEffectEnabled() => config.VipEffect;

        // No setting of the main program holds this check, so it stays on: a reset deletes only an
        // .ico that desktop.ini names inside the folder, never a program file that gives the icon.
        public bool GetCheckExtensions() => true;
    }
}
