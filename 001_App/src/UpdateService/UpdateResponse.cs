using System.Collections.Generic;
using App.Launching;
using LicenseHelper;

namespace UpdateService
{
    /// <summary>
    /// The update description: the packages on offer (the first is the current one), the licence
    /// rules and the launch rule.
    /// </summary>
    public class UpdateResponse
    {
        public List<DownloadRequest> Downloads { get; set; }

        public LicenseRules Rules { get; set; }

        public LaunchRule Launch { get; set; }

        public List<DownloadRequest> GetDownloads() => Downloads;

        public LicenseRules hZWN8nY62Ff() => Rules;

        public LaunchRule qjEN8mrOMOV() => Launch;
    }

    /// <summary>
    /// How an update is offered: installed by the program or by a download page.
    /// </summary>
    public enum UpdateOutcome
    {
        None,
        AutoUpdate,
        Manual
    }

    /// <summary>
    /// How the user is asked about an update.
    /// </summary>
    public enum UpdateAction
    {
        Ask,
        Notify,
        Silent
    }
}
