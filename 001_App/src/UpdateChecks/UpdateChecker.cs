/*
 * Runs update checks and decides whether a start may go ahead based on license or trial state.
 * CheckForUpdates runs the check on a BackgroundWorker kept in a static field so that
 * CancelBackgroundCheck can reach it. CheckForUpdatesOnStartup runs the same check on the calling
 * thread. The check loads the update response through UpdateManager, stores and applies values
 * from it, and passes the first download to UpdateManager.ShowUpdateResult. TryStartUpdate checks
 * a config error, then a flag, then the license or trial, and on failure shows a RegisterWindow
 * through IsCanLoadedWindow.
 */
using App.Io;
using App.Launching;
using Authorization;
using WindowManagement;
using Lifetime;
using Registration;
using System;
using System.ComponentModel;
using System.Windows;
using UpdateService;
using AppContext = AppSettingsContext.AppContext;

namespace UpdateChecks
{
    public class UpdateChecker
    {
        /// <summary>
        /// Shared by every caller, and each LoadedMainWindow call replaces it, so
        /// CancelBackgroundCheck only reaches the most recent worker.
        /// </summary>
        static BackgroundWorker bgWork;

        public static void CheckForUpdates(bool interactive = false) => LoadedMainWindow(interactive);

        public static void CheckForUpdatesOnStartup()
        {
            LoadedMainWindowDo(true);
        }

        public static void LoadedMainWindow(bool interactive = false)
        {
            bgWork = new BackgroundWorker();
            bgWork.DoWork += Worker_DoWork;
            bgWork.WorkerReportsProgress = true;
            bgWork.WorkerSupportsCancellation = true;
            bgWork.RunWorkerAsync();
        }

        static void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadedMainWindowDo(false);
        }

        static void LoadedMainWindowDo(bool interactive = false)
        {
            try
            {
                DownloadRequest verRemote = null;

                UpdateResponse verRet = UpdateManager.LoadUpdateResponse();
                // A null response skips storing and download selection, but ApplyRule below still
                // runs and receives null.
                if (verRet != null)
                {
                    if (verRet.GetDownloads() != null && verRet.GetDownloads().Count > 0)
                    {
                        verRemote = verRet.GetDownloads()[0];
                    }
                    LicenseHelper.UpdateStore.VrPT8mmFnR(verRet.hZWN8nY62Ff());
                }
                AppLauncher.ApplyRule(verRet?.qjEN8mrOMOV());
                
                if (verRemote != null)
                {
                    verRemote.SetPrompt(AppContext.GetShared().GetSystemSetting().IsCheckUpdateEnabled());
                    // Passing false keeps ShowUpdateResult from showing the latest-version or
                    // check-failed messages. SetPrompt above feeds ShouldPrompt, which
                    // OpenDownloadPage reads in Ask mode.
                    UpdateManager.ShowUpdateResult(verRemote, false);
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches the user as its message text instead of propagating.
                Dialogs2.MessageBoxHelper.AskPleaseSelect(ex.Message);
            }
        }

        static void IsCanLoadedWindow(string errMsg, bool exit = false)
        {
            Window tempMain = null;

            UiQueue.RunOnUiThread(new Action(delegate ()
            {
                if (Application.Current.MainWindow == null)
                {
                    tempMain = new RegisterWindow();
                }
            }));

            AppLauncher.fR0mfObegZ(errMsg, null, false);

            // Creates the window if the first block did not, so the registration dialog is shown
            // whether or not a main window existed. The shutdown branch runs only when exit is
            // true and the dialog returns false; both calls in this class pass false.
            UiQueue.RunOnUiThread(new Action(delegate ()
            {
                if (tempMain == null)
                {
                    tempMain = new RegisterWindow();
                }
                bool? isShowUIWindow = WindowManager.ShowModal(tempMain);

                if (exit)
                {
                    if (isShowUIWindow == false)
                    {
                        AppShutdown.U4OTk8RYkN();
                    }
                }
            }));
        }

        public static void CancelBackgroundCheck()
        {
            if (bgWork != null)
            {
                if (bgWork.IsBusy)
                {
                    bgWork.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Returns true only when the config reports no error and the license check passes. When
        /// the flag is false, an update response must also load; if none loads, the window is shown
        /// with that message and the method returns early. On any other failure, the config message
        /// or the replacement message below is shown once.
        /// </summary>
        internal static bool TryStartUpdate(EntryKind kind, bool interactive = false)
        {
            string errMsg = SessionHub.SessionState.ConfigReader.SAYY269JnE();
            bool ret = string.IsNullOrEmpty(errMsg);
            if (ret)
            {
                bool checkFlag = Display.ffi8acfCrnAsWrvo4g7.I4G5pdNV4y();
                if (!checkFlag)
                {
                    bool hasResponse = false;
                    if (UpdateManager.LoadUpdateResponse() != null)
                    {
                        hasResponse = true;
                    }
                    if (!hasResponse)
                    {
                        IsCanLoadedWindow(ResourceHelper.ThemeLoader.FindResource(ResourceStrings.StringTable.dlkG5CVw4QA(20316)), false);
                        return false;
                    }
                }
                ret = false;
                if (checkFlag)
                    ret = IsLicensed(kind);
                else
                    ret = LicenseChecker.IsWithinTrialPeriod(kind);
                if (!ret)
                    errMsg = ResourceStrings.StringTable.dlkG5CVw4QA(25352);
            }
            if (!ret)
                IsCanLoadedWindow(errMsg, false);
            return ret;
        }

        /// <summary>
        /// The config flag decides first; when it is not set, the trial-period check decides.
        /// </summary>
        internal static bool IsLicensed(EntryKind kind)
        {
            bool ret = LicenseChecker.IsFlagSetInConfig(kind);
            if (!ret)
                ret = LicenseChecker.IsWithinTrialPeriod(kind);
            return ret;
        }
    }
}
