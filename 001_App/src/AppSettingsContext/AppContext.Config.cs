using AppPreferences;
using SettingsPersistence;

namespace AppSettingsContext
{
    public partial class AppContext
    {
        public AppConfig GetConfig() => GetSystemSetting();

        /// <summary>
        /// Writes the program's own settings back into the settings file; its other parts stay as they are there.
        /// </summary>
        public static void SaveConfig()
        {
            var settings = SettingsStore.LoadSettings();
            settings.SystemSetting = GetInstance().GetConfig();
            SettingsStore.SaveSettings(settings);
        }
    }
}
