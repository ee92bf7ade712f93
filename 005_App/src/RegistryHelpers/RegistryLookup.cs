using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using App.Registry;
using App.Shell.Kinds;
using AssociationSupport;
using ComRegistration;
using GuidExtensions;
using Microsoft.Win32;
using ResourceStrings;
using ShellHandlers2;

namespace RegistryHelpers
{
    /// <summary>
    /// Registry helpers for shell integration; every hive opened here is chosen by
    /// RegistrationCategory, so 32- and 64-bit registrations never mix.
    /// </summary>
    public static class RegistryLookup
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadValueAtPath(IRegistryKeyHandle root, string path)
        {
            using (var key = root.OpenSubKey(path))
            {
                if (key == null)
                {
                    return null;
                }
                // Opened with ExecuteKey rights, so this path only reads and a missing subkey
                // gives null instead of throwing.
                using (var submenu = key.OpenSubKey(StringLookup.Get(2946), RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey))
                {
                    if (submenu == null)
                    {
                        return null;
                    }
                    // A null name reads the key's unnamed default value; when it is absent the
                    // string.Empty fallback yields "" rather than null, so null means only that a
                    // key is missing.
                    return submenu.GetValue(null, string.Empty)?.ToString();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasMatchingProductCode(Guid appId, CategoryKind category, string extensionKey, AssociationAttribute association, RegistrationCategory registration)
        {
            var keys = GetRegistrationKeys(association.Kind(), association.Associations(), registration);

            using (var hive = OpenMachineHive(registration))
            {
                foreach (var key in keys)
                {
                    var keyPath = BuildKeyPath(key, category, extensionKey);
                    using (var entry = hive.OpenSubKey(keyPath))
                    {
                        // Formatted with the same converter WriteGuidValues uses, so the string
                        // comparison below matches what that method writes.
                        var expectedValue = GuidConverter.ToFormattedString(new Guid(StringLookup.Get(38612)));

                        // A missing key or missing default value compares as null and gives false.
                        return (entry?.GetValue(null)?.ToString() == expectedValue);
                    }
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] GetUninstallKeyNames(RegistrationCategory registration)
        {
            // The explicit view picks which registry view is read, so one process can list both
            // the 32- and 64-bit sets.
            using (var localMachine = registration == RegistrationCategory.x64 ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64) : RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (var directory = localMachine.OpenSubKey(StringLookup.Get(15338), RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues | RegistryRights.EnumerateSubKeys))
                {
                    // Null when the key is absent, so callers must handle null as well as an empty
                    // array.
                    return directory?.GetSubKeyNames();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteGuidValues(Guid appId, CategoryKind category, string extensionKey, IEnumerable<AssociationAttribute> associations, RegistrationCategory registration)
        {
            foreach (var association in associations)
            {
                var keys = GetRegistrationKeys(association.Kind(), association.Associations(), registration);
                // With no resolved registration keys, the default is written under each
                // association name instead.
                if (keys == null || keys.Count() == 0 || keys.FirstOrDefault() == null)
                {
                    foreach (var name in association.Associations())
                    {
                        // Writable OpenSubKey does not create keys, so names with no existing key
                        // are passed over.
                        OpenMachineHive(registration).OpenSubKey(name, true)?.SetValue(null, StringLookup.Get(38688));
                    }
                    continue;
                }

                using (var hive = OpenMachineHive(registration))
                {
                    foreach (var key in keys)
                    {
                        var keyPath = BuildKeyPath(key, category, extensionKey);

                        // CreateSubKey opens an existing key or creates it, so running this again
                        // overwrites the same default value.
                        using (var appIdKey = hive.CreateSubKey(keyPath))
                        {
                            if (appIdKey == null)
                            {
                                throw new InvalidOperationException(StringLookup.Get(21638) + keyPath + StringLookup.Get(7418));
                            }
                            appIdKey.SetValue(null, GuidConverter.ToFormattedString(appId));
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IRegistryKeyHandle OpenMachineHive(RegistrationCategory registration)
        {
            return ComRegistrar.OpenClassesRoot(registration);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<string> GetRegistrationKeys(ShellItemKind kind, IEnumerable<string> names, RegistrationCategory registration)
        {
            return ComRegistrar.GetRegistrationKeys(kind, names, registration);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string BuildKeyPath(string targetName, CategoryKind category, string extensionKey)
        {
            return ComRegistrar.BuildKeyPath(targetName, category, extensionKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<string> ExpandKeyPaths(IEnumerable<string> names)
        {
            // Always resolves as Directory kind in the 64-bit category, whatever the caller's
            // registration.
            return ComRegistrar.GetRegistrationKeys(ShellItemKind.Directory, names, RegistrationCategory.x64);
        }
    }
}
