using System.Diagnostics;
using System.IO;
using CyneBex.Common;

namespace AppUpdate
{
    /// <summary>
    /// Hands a menu command or request to the main program, which is started beside this
    /// library with the JSON text encoded as its start argument (Program.GetCommandLineTail).
    /// </summary>
    public static class UpdateLauncher
    {
        private const string MainProgram = "CyneBex.exe";

        public static void RunUpdate(ShellCommand command)
        {
            Start(JsonHandler.ToJsonString(command, false));
        }

        public static void DispatchMessage(CommandRequest request)
        {
            Start(JsonHandler.ToJsonString(request, false));
        }

        private static void Start(string arguments)
        {
            var folder = Path.GetDirectoryName(typeof(UpdateLauncher).Assembly.Location);
            var startInfo = new ProcessStartInfo(Path.Combine(folder, MainProgram), ArgumentEncoder.Encode(arguments));
            startInfo.WorkingDirectory = folder;
            Process.Start(startInfo);
        }
    }
}
