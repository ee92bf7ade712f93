using SettingsStore;

namespace CyneBex.Common.Managers
{
    public class ConfigInfo
    {
        public static AppSettings GetInstance() => AppSettings.GetInstance();
    }
}
