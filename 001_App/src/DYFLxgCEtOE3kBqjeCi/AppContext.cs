using nIi4PlFjaGT5hFRQvtM;

namespace DYFLxgCEtOE3kBqjeCi
{
    /// <summary>
    /// The program-wide settings.
    /// </summary>
    public partial class AppContext
    {
        private static AppContext instance;

        public static AppContext GetInstance() => instance ?? (instance = new AppContext());

        public SettingsModel AppSettingModel { get; set; } = new SettingsModel();
    }
}
