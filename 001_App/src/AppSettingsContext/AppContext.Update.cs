using AppPreferences;
using SettingsPersistence;

namespace AppSettingsContext
{
    public partial class AppContext
    {
        private AppConfig config;

        public static AppContext a90N22u1vOi() => GetInstance();

        /// <summary>
        /// The program's own settings (the system part of the settings file), read once.
        /// </summary>
        public AppConfig op9NN5OiuPZ() => config ?? (config = SettingsStore.LoadSettings().SystemSetting);
    }
}
