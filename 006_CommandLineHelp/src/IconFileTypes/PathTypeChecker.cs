using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ShippedShellModules;
using Localization;
using Microsoft.Win32;
using ShellNotifications;

namespace IconFileTypes
{
    /// <summary>
    /// The file types whose files get icons of their own: a list of extensions under the
    /// program's key in HKLM, which the shell extension reads.
    /// </summary>
    public class PathTypeChecker
    {
        private const string Extensions = "Extensions";

        private static List<string> GetExtensions()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Messages.Q6ZWDgSF1v(6002)))
            {
                return ((key?.GetValue(Extensions) as string[]) ?? new string[0]).ToList();
            }
        }

        private static void SetExtensions(IEnumerable<string> extensions)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Messages.Q6ZWDgSF1v(6002)))
            {
                key.SetValue(Extensions, extensions.Distinct().ToArray(), RegistryValueKind.MultiString);
            }
        }

        public static bool IsSupported(string path)
        {
            return GetExtensions().Contains(Path.GetExtension(path).ToLowerInvariant());
        }

        public static string GetMimeType(string extension)
        {
            return Registry.ClassesRoot.OpenSubKey(extension)?.GetValue("Content Type") as string;
        }

        /// <summary>
        /// Adds the types of the files and has Explorer reload the associations.
        /// </summary>
        public static void RefreshIconActionAfterEmptyWorkingSet(List<string> files)
        {
            AddExtensionsOfFiles(files);
            ShellNotifier.RefreshAll();
        }

        public static void AddExtensionsOfFiles(List<string> files)
        {
            SetExtensions(GetExtensions().Concat(files.Select(file => Path.GetExtension(file).ToLowerInvariant())));
        }

        public static void AddOrRemoveExtensions(bool add, string[] paths)
        {
            var extensions = paths.Select(path => Path.GetExtension(path).ToLowerInvariant());
            SetExtensions(add ? GetExtensions().Concat(extensions) : GetExtensions().Except(extensions));
        }

        /// <summary>
        /// Every shell module file, for a repair of them all.
        /// </summary>
        public static IEnumerable<string> GetAllModuleFiles()
        {
            return ShellModuleCatalog.GetInstance().GetCatalog().GetModules().Select(module => module.bqdWPV1udxt());
        }
    }
}
