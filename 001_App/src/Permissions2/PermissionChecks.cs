/*
 * Thin wrappers that report whether the trial, registration and format features are enabled, each
 * by asking FeatureGate about its own key.
 */
using DqfqsHaAlV5D7mXO81e;
using eqFGsY5NpsPyPgfQvCp;

namespace Permissions2
{
    internal class PermissionChecks
    {
        internal static bool IsTrialAllowed()
        {
            return FeatureGate.IsEnabled(FeatureKeys.Trial);
        }

        internal static bool IsRegistrationAllowed()
        {
            return FeatureGate.IsEnabled(FeatureKeys.Registration);
        }

        internal static bool IsFormatAllowed()
        {
            return FeatureGate.IsEnabled(FeatureKeys.Format);
        }
    }
}
