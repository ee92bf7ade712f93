using System.IO;
using CyneBex.Common.Models;
using SettingsPersistence;
using Diagnostics2;
using SettingsEditing;

namespace AppSettingsContext
{
    /// <summary>
    /// The program-wide settings, kept as JSON in the data folder; read on first use.
    /// </summary>
    public partial class AppContext
    {
        private static AppContext instance;

        private static string SettingsPath => Path.Combine(AppPaths.DataDirectory, "settings.json");

        public static AppContext GetInstance()
        {
            if (instance == null)
            {
                instance = new AppContext();
                try
                {
                    instance.AppSettingModel = FileSerializer.Load<SettingsModel>(SettingsPath, true);
                }
                catch (Exception ex)
                {
                    // An unreadable file is logged and the defaults are used.
                    ErrorReporter.LogError(ex, null);
                }
            }
            return instance;
        }

        public static AppContext GetCurrent() => GetInstance();

        public static AppContext Current => GetInstance();

        public static AppContext Instance() => GetInstance();

        private SettingsModel settings;

        public SettingsModel AppSettingModel
        {
            get => settings ?? (settings = new SettingsModel());
            set => settings = value;
        }

        public SettingsModel MenuIcon => AppSettingModel;

        public SettingsModel Settings => AppSettingModel;

        public SettingsModel GetSettings() => AppSettingModel;

        public void SetSettings(SettingsModel value) => AppSettingModel = value;

        /// <summary>
        /// Saves the settings, and hands where icons are kept to Colors.exe, which reads it from the
        /// config: the folder the user chose (Local) is the config's Hide folder.
        /// </summary>
        public static void Save()
        {
            SettingsModel settings = GetInstance().AppSettingModel;
            FileSerializer.Save(settings, SettingsPath, true);
            var config = GetInstance().GetConfig();
            config.IconLocalType = settings.IconLocaltype;
            if (settings.IconLocaltype == IconLocalType.Local)
            {
                config.IconLocalType = IconLocalType.Hide;
                config.OwnerIconCachePath = Path.GetFullPath(settings.IconLocalPath);
            }
            SaveConfig();
        }

        public static void ResetToDefaults()
        {
            GetInstance().AppSettingModel = new SettingsModel();
            Save();
        }
    }
}
