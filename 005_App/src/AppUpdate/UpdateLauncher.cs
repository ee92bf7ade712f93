using System.Diagnostics;
using System.IO;
using CyneBex.Common;
using Menus.Cache;
using Newtonsoft.Json.Linq;

namespace AppUpdate
{
    /// <summary>
    /// Does a menu command for the selected paths, and hands a request to the main program, which
    /// is started beside this library with the JSON text encoded as its start argument
    /// (Program.GetCommandLineTail). The program reads it as its start settings (EffectSettings):
    /// ShowAbout makes it show its about window, ShowWindow open its window with the request's paths.
    /// </summary>
    public static class UpdateLauncher
    {
        private const string MainProgram = "CyneBex.exe";

        /// <summary>
        /// OpenFolder opens Explorer on the folder holding the selected items; the blank file
        /// action creates an empty file, a template a copy of its file (a document template is
        /// found by its name in the template folder), named after the entry, in the target folder.
        /// </summary>
        public static void RunUpdate(ShellCommand command)
        {
            string folder = TargetFolder(command);
            if (command.Command == "OpenFolder")
            {
                Process.Start("explorer.exe", "\"" + folder + "\"");
            }
            else if (command.Kind == ActionKind.ShellOption)
            {
                File.Create(FreeName(folder, command.Name, "")).Dispose();
            }
            else
            {
                string source = command.Source ?? Directory.GetFiles(ItemFactory.GetFolderPath(), command.Name + ".*")[0];
                File.Copy(source, FreeName(folder, command.Name, Path.GetExtension(source)));
            }
        }

        /// <summary>
        /// The folder holding the first selected item for OpenFolder; else the selected folder
        /// (the one shown for a background click), or the one holding a selected file.
        /// </summary>
        internal static string TargetFolder(ShellCommand command)
        {
            string path = command.Paths[0];
            return command.Command != "OpenFolder" && Directory.Exists(path) ? path : Path.GetDirectoryName(path);
        }

        /// <summary>
        /// "name.ext" in the folder, or "name (2).ext", "name (3).ext"... when that name is taken.
        /// </summary>
        private static string FreeName(string folder, string name, string extension)
        {
            string path = Path.Combine(folder, name + extension);
            for (int i = 2; File.Exists(path) || Directory.Exists(path); i++)
            {
                path = Path.Combine(folder, name + " (" + i + ")" + extension);
            }
            return path;
        }

        /// <summary>
        /// Refresh drops the menu's cached template tree; About and Settings start the main program.
        /// </summary>
        public static void DispatchMessage(CommandRequest request)
        {
            if (request.GetTask() == MessageKind.refresh)
            {
                MenuState.ClearMenuItems();
                return;
            }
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
