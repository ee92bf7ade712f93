using System.Diagnostics;
using System.IO;
using CyneBex.Common;
using Newtonsoft.Json.Linq;

namespace AppUpdate
{
    /// <summary>
    /// Hands a menu command or request to the main program, which is started beside this
    /// library with the JSON text encoded as its start argument (Program.GetCommandLineTail). The
    /// program reads it as its start settings (EffectSettings): ShowWindow makes it open its window
    /// with the request's paths.
    /// </summary>
    public static class UpdateLauncher
    {
        private const string MainProgram = "CyneBex.exe";

        public static void RunUpdate(ShellCommand command)
        {
            Start(ToArgument(command));
        }

        public static void DispatchMessage(CommandRequest request)
        {
            Start(ToArgument(request));
        }

        internal static string ToArgument(object request)
        {
            JObject settings = JObject.FromObject(request);
            settings["ShowWindow"] = true;
            return ArgumentEncoder.Encode(JsonHandler.ToJsonString(settings, false));
        }

        private static void Start(string argument)
        {
            var folder = Path.GetDirectoryName(typeof(UpdateLauncher).Assembly.Location);
            var startInfo = new ProcessStartInfo(Path.Combine(folder, MainProgram), argument);
            startInfo.WorkingDirectory = folder;
            Process.Start(startInfo);
        }
    }
}
