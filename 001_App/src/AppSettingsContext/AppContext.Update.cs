using AppPreferences;
using SettingsPersistence;

namespace AppSettingsContext
{
    public partial class AppContext
    {
        private AppConfig config;

        public static AppContext GetShared() => GetInstance();

        /// <summary>
        /// The program's own settings (the system part of the settings file), read once.
        /// </summary>
        public AppConfig GetSystemSetting() => config ?? (config = SettingsStore.LoadSettings().SystemSetting);
    }
}
