/*
 * Starts an executable from the application's base directory, passing a JSON-serialized Apply
 * command that asks for a refresh, and blocks until it exits. The result is a shared flag that the
 * handler subscribed to RefreshResult sets from ActivationState.
 */
using System;
using System.Diagnostics;
using CyneBex.Common;

namespace ProcessLauncher
{
    public class ElevationHelper
    {
        private static string fileName = "CyneBex.exe";
        /// <summary>
        /// Shared across calls and reset at the start of each Relaunch.
        /// </summary>
        private static bool applied = false;

        public static bool Relaunch()
        {
            MessageBus.Broker.Subscribe(MagicString.RefreshResult, OnResult, true);
            applied = false;

            var process = new Process();

            var sri = new CommandRequest();
            sri.SetTask(MessageKind.Apply);
            sri.SetIsNeedRefresh(true);
            var arguments = JsonHandler.ToJsonString(sri, false);

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = fileName;
            startInfo.Arguments = arguments;
            startInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;

            process.StartInfo = startInfo;
            process.Start();
            process.WaitForExit();
            // The flag is read only after this 100 ms pause following exit, so a result delivered
            // within that window is still counted.
            System.Threading.Thread.Sleep(100);
            
            return applied;
        }

        private static void OnResult(string item)
        {
            applied = ActivationState.IsApplied();
        }
    }
}
