/*
 * Loads the update response, picks the first download, decides whether it is newer and acts on it.
 * The response comes from the refreshed config file when the refresh succeeds. Its raw JSON is
 * saved, transformed and parsed; otherwise the response comes from a fallback source.
 * ShowUpdateResult compares versions and moves handling to the UI thread. HandleUpdate then either
 * runs the in-app updater window or opens the download URL, and the request's action sets whether
 * the user is asked, told or not shown anything first.
 */
using App.Text;
using AppUpdater;
using WindowManagement;
using Localization2;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using TextFileStorage;

namespace UpdateService
{
    public class UpdateManager
    {
        /// <summary>
        /// Returns null when no response loads or the response lists no downloads; otherwise
        /// returns only the first download.
        /// </summary>
        public static DownloadRequest GetCurrentUpdateInfo()
        {
            DownloadRequest info = null;
            UpdateResponse response = LoadUpdateResponse();
            if (response?.GetDownloads() != null && response.GetDownloads().Count > 0)
            {
                info = response.GetDownloads()[0];
            }
            return info;
        }

        public static void RunUpdateCheckAsync()
        {
            // Runs off the calling thread with interactive set to true, so the user is also told
            // when no update exists or the check fails. ShowUpdateResult moves the handling to the
            // UI thread.
            Task.Run(() => ShowUpdateResult(GetCurrentUpdateInfo(), true));
        }

        internal static UpdateResponse LoadUpdateResponse()
        {
            UpdateResponse response = null;
            try
            {
                string json = null;
                // When Refresh succeeds, the refreshed settings are the only source: an empty
                // result returns null without trying the fallback.
                if (ConfigFile.Refresh())
                {
                    json = ConfigFile.LoadSettings();
                    if (!string.IsNullOrEmpty(json))
                    {
                        // The raw JSON is saved to the data directory before it is transformed and
                        // parsed, so the stored copy holds the untransformed text.
                        FileWriter.WriteText(Path.Combine(AppPaths.GetDataDirectory(), ResourceStrings.StringTable.dlkG5CVw4QA(25388)), json, false, (Encoding)null, false);
                        json = ContentReader.xxlND6E8rNx(json);
                        response = JsonDecoding.JsonParseHelper.UBPNjmIpcbt<UpdateResponse>(json);
                    }
                }
                else
                {
                    response = FallbackUpdateSource.cyDN2KrDV7X();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported and swallowed, so callers see only a null response.
                Diagnostics2.ErrorReporter.amdNUTGqeKu(ex, (string)null);
            }
            return response;
        }

        private static void HandleUpdate(DownloadRequest request)
        {
            // Outcomes other than AutoUpdate and Manual do nothing.
            switch (request.GetOutcome())
            {
                case UpdateOutcome.AutoUpdate:
                    StartInAppUpdate(request);
                    break;
                case UpdateOutcome.Manual:
                    OpenDownloadPage(request);
                    break;
            }
        }

        /// <summary>
        /// Ask needs a Yes to proceed. Notify shows an OK message and then proceeds. Silent
        /// proceeds without showing the window. Any other action proceeds with the window shown.
        /// </summary>
        private static void StartInAppUpdate(DownloadRequest request)
        {
            UpdateAction action = request.GetAction();
            string message = ResourceStrings.StringTable.dlkG5CVw4QA(25412) + request.GetVersion();
            bool confirmed = true;
            bool showWindow = true;
            if (action == UpdateAction.Ask)
            {
                confirmed = Dialogs2.MessageBoxHelper.ShowWithButtons(message + ResourceStrings.StringTable.dlkG5CVw4QA(25430), ResourceStrings.StringTable.dlkG5CVw4QA(25448), MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            }
            else if (action == UpdateAction.Notify)
            {
                Dialogs2.MessageBoxHelper.ShowWithButtons(message + ResourceStrings.StringTable.dlkG5CVw4QA(25458), ResourceStrings.StringTable.dlkG5CVw4QA(25476), MessageBoxButton.OK);
            }
            else if (action == UpdateAction.Silent)
            {
                showWindow = false;
            }
            if (confirmed)
            {
                UpdateWindow window = new UpdateWindow();
                // The update starts before the modal window appears, so in Silent mode it runs
                // with no window at all.
                window.StartUpdate();
                if (showWindow)
                {
                    WindowManager.ShowModal(window);
                }
            }
        }

        private static void OpenDownloadPage(DownloadRequest request)
        {
            string notes = request.GetNotes();
            bool hasNotes = !string.IsNullOrEmpty(notes);
            if (hasNotes)
            {
                // Notes get a header built from resource text, the version and the update-content
                // label, and then replace the plain message in the dialogs below.
                notes = ResourceStrings.StringTable.dlkG5CVw4QA(25484) + request.GetVersion() + ResourceStrings.StringTable.dlkG5CVw4QA(25498) + StringExtensions.ResolveText(UiStrings.messUpdateContent) + ResourceStrings.StringTable.dlkG5CVw4QA(25510) + notes;
            }
            string message = StringExtensions.ResolveText(UiStrings.messCheckNewVersion) + request.GetVersion();
            bool openUrl = false;
            UpdateAction action = request.GetAction();
            // In Ask mode a false ShouldPrompt result skips the prompt and the download page
            // entirely.
            if (action == UpdateAction.Ask)
            {
                if (!request.ShouldPrompt())
                {
                    return;
                }
                MessageBoxResult result = MessageBoxResult.None;
                if (hasNotes)
                {
                    result = Dialogs2.MessageBoxHelper.ShowUpdateNotice(notes, MessageBoxButton.YesNo);
                }
                else
                {
                    result = Dialogs2.MessageBoxHelper.ShowUpdateNotice(message + StringExtensions.ResolveText(UiStrings.messAskOpenVersionUrl), MessageBoxButton.YesNo);
                }
                openUrl = result == MessageBoxResult.Yes;
            }
            else if (action == UpdateAction.Notify)
            {
                if (hasNotes)
                {
                    Dialogs2.MessageBoxHelper.ShowUpdateNotice(notes, MessageBoxButton.OK);
                }
                else
                {
                    Dialogs2.MessageBoxHelper.AskPleaseSelect(message + StringExtensions.ResolveText(UiStrings.messOpenVersionUrl));
                }
                // Notify always opens the page once the user dismisses the message.
                openUrl = true;
            }
            else if (action == UpdateAction.Silent)
            {
                openUrl = true;
            }
            if (openUrl)
            {
                string url = request.GetDownloadUrl();
                Uri uri;
                // Only absolute http or https URLs are launched; any other URL is ignored without
                // a message.
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(uri.AbsoluteUri);
                }
            }
        }

        private static bool IsNewerVersion(DownloadRequest request)
        {
            bool valid = true;
            if (string.IsNullOrEmpty(request.GetDownloadUrl()))
            {
                valid = false;
            }
            else if (string.IsNullOrEmpty(request.GetVersion()))
            {
                valid = false;
            }
            // This comparison runs even when valid is already false, and a false valid still
            // decides the result. string.Compare is a culture-aware text comparison. When the
            // table string equals the request's version, it returns 0 and the method returns
            // false. A null version sorts before any string, so that case also returns false.
            if (string.Compare(ResourceStrings.StringTable.dlkG5CVw4QA(25524), request.GetVersion()) >= 0)
            {
                return false;
            }
            return valid;
        }

        internal static void ShowUpdateResult(DownloadRequest request, bool interactive = false)
        {
            if (request != null)
            {
                if (IsNewerVersion(request))
                {
                    if (Application.Current != null)
                    {
                        // Dispatcher.Invoke runs HandleUpdate synchronously on the UI thread,
                        // where its dialogs and windows are created. Without an Application, the
                        // handling runs on the caller's thread.
                        Application.Current.Dispatcher?.Invoke(new Action<DownloadRequest>(HandleUpdate), request);
                        return;
                    }
                    HandleUpdate(request);
                    return;
                }
                // Reached when the request is not newer; only interactive checks report this to
                // the user.
                if (interactive)
                {
                    Dialogs2.MessageBoxHelper.AskPleaseSelect(StringExtensions.ResolveText(UiStrings.messLatestVersion));
                }
            }
            else if (interactive)
            {
                Dialogs2.MessageBoxHelper.ShowWarningMessage(StringExtensions.ResolveText(UiStrings.messCheckVersionFail));
            }
        }
    }
}
