using LicenseHelper;

namespace DqfqsHaAlV5D7mXO81e
{
    /// <summary>
    /// Whether a feature is switched on by the licence rules; with no rules every one is off.
    /// </summary>
    internal class FeatureGate
    {
        internal static bool IsEnabled(string key) => UpdateStore.Instance().HasFeature(key);
    }
}
