using System;
using System.Collections.Generic;

namespace LicenseHelper
{
    /// <summary>
    /// The licence rules that come with the update description.
    /// </summary>
    public class LicenseRules
    {
        /// <summary>
        /// The trial runs until this time.
        /// </summary>
        public DateTime TrialEnd { get; set; }

        /// <summary>
        /// What the trial covers, one '0'/'1' per EntryKind.
        /// </summary>
        public string TrialFlags { get; set; }

        /// <summary>
        /// Today is a trial day for licensed users.
        /// </summary>
        public bool TrialDay { get; set; }

        public bool RequireLogin { get; set; } = true;

        /// <summary>
        /// Signing in or out refreshes the user's controls.
        /// </summary>
        public bool Limit { get; set; }

        /// <summary>
        /// The features switched on for this program (FeatureKeys).
        /// </summary>
        public List<string> Features { get; set; }
    }
}
