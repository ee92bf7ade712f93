namespace UUkSCeV3yp0IsxXtbNE
{
    /// <summary>
    /// Switches the account service hands out; while none are set, every switch is off.
    /// </summary>
    public class FeatureFlags
    {
        public static FeatureFlags Current { get; set; }

        public static string ServerUrl => Configuration.ServerConfig.ApiBaseUrl;

        public bool PasswordRequired { get; set; }

        public static FeatureFlags GetCurrent() => Current;

        public static FeatureFlags NIIWoVaB1r() => GetCurrent();

        public bool IsPasswordRequired() => PasswordRequired;

        public bool H8mdxrAE2c() => IsPasswordRequired();
    }
}
