using System.Globalization;

namespace CyneBex.Common
{
    /// <summary>
    /// The shell extension's view of the main program's settings and language.
    /// </summary>
    public class Host
    {
        private static readonly Host instance = new Host();

        private static HostSettings settings;

        public static CultureInfo CurrentCulture => CultureInfo.CurrentUICulture;

        public static Host GetInstance() => instance;

        public HostSettings GetSettings() => settings ?? ReadSettings();

        public static HostSettings ReadSettings()
        {
            settings = HostSettings.Load();
            return settings;
        }
    }
}
