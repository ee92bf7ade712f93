using System;
using System.IO;
using OverlayScopes;
using ShippedShellModules;
using Localization;
using Microsoft.Win32;
using StyleTargetKinds;

namespace Bootstrap
{
    /// <summary>
    /// Switches the parts of the shell integration on and off: one DWORD per part under the
    /// program's key in HKLM (only the overlay-scope switch is read, here; the shell extension reads none).
    /// </summary>
    public class Installer
    {
        private static bool SetPart(string name, bool enable)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Messages.Q6ZWDgSF1v(6002)))
            {
                key.SetValue(name, enable ? 1 : 0, RegistryValueKind.DWord);
            }
            return true;
        }

        public static bool ApplyPrimary(bool enable) => SetPart("Primary", enable);

        public static bool ApplySecondary(bool enable) => SetPart("Secondary", enable);

        public static bool ApplyCore(bool enable) => SetPart("Core", enable);

        public static bool ApplyBaseline(bool enable) => SetPart("Baseline", enable);

        public static bool SetProfile(ItemType type, bool enable) => SetPart("Profile" + (int)type, enable);

        public static bool SetScope(ScopeKind scope, bool enable) => SetPart("Scope" + (int)scope, enable);

        public static bool IsScopeEnabled(ScopeKind scope)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Messages.Q6ZWDgSF1v(6002)))
            {
                return key?.GetValue("Scope" + (int)scope) is int value && value == 1;
            }
        }

        public static bool ApplyAll(bool enable)
        {
            return ApplyPrimary(enable) & ApplySecondary(enable) & ApplyCore(enable) & ApplyBaseline(enable);
        }

        /// <summary>
        /// Copies the shell modules out of the program folder, so the folder can be removed while
        /// Explorer still holds the loaded ones.
        /// </summary>
        public static void CopyBundledFiles()
        {
            foreach (var module in ShellModuleCatalog.GetInstance().GetCatalog().GetModules())
            {
                if (File.Exists(module.bqdWPV1udxt()))
                {
                    File.Copy(module.bqdWPV1udxt(), Path.Combine(Path.GetTempPath(), Path.GetFileName(module.bqdWPV1udxt())), true);
                }
            }
        }
    }
}
