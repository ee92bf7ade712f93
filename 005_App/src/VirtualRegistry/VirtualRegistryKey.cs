/*
 * Keeps a registry tree in memory. Each key holds its sub keys in a dictionary keyed by
 * lower-cased segment name, and its values in a dictionary keyed by exact name. OpenSubKey and
 * CreateSubKey walk backslash paths one segment at a time, and DeleteSubKey reuses OpenSubKey to
 * reach the parent. Permission, rights, security, value-kind and value-option arguments are
 * accepted but change nothing, and Dispose does nothing, so keys stay usable after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace VirtualRegistry
{
    public class VirtualRegistryKey : App.Registry.IRegistryKeyHandle, IDisposable
    {
        /// <summary>
        /// Only this key's own segment, in the case first used to create it, not a full path.
        /// </summary>
        public string Name => keyName;

        readonly string keyName;

        readonly RegistryView registryView;

        /// <summary>
        /// Keyed by lower-cased segment so lookups ignore case; removing an entry drops that
        /// child's whole subtree.
        /// </summary>
        readonly Dictionary<string, VirtualRegistryKey> subKeys;
        /// <summary>
        /// Value names match case-sensitively, and a null name is stored under the empty string.
        /// </summary>
        readonly Dictionary<string, object> values;

        public VirtualRegistryKey(RegistryView view, string name)
        {
            subKeys = [];
            values = [];

            registryView = view;
            keyName = name;
        }

        public void Dispose() { }

        public string[] GetSubKeyNames()
        {
            return [.. subKeys.Values.Select(v => v.Name)];
        }

        public App.Registry.IRegistryKeyHandle? OpenSubKey(string name)
        {
            return OpenSubKey(name, RegistryKeyPermissionCheck.ReadSubTree);
        }

        public App.Registry.IRegistryKeyHandle? OpenSubKey(string name, bool writable)
        {
            return OpenSubKey(name, writable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.FullControl);
        }

        public App.Registry.IRegistryKeyHandle? OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck)
        {
            return OpenSubKey(name, permissionCheck, RegistryRights.FullControl);
        }

        public App.Registry.IRegistryKeyHandle? OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck, RegistryRights rights)
        {
            VirtualRegistryKey current = this;

            // Example: "Software\App" is looked up as "software" and then "app", and a missing
            // segment returns null. An empty name becomes one empty segment, not this key.
            var parts = name.Split(['\\']);

            for (int j = 0; j < parts.Length; j++)
            {
                string lookupName = parts[j].ToLower();

                if (!current.subKeys.ContainsKey(lookupName))
                {
                    return null;
                }

                current = current.subKeys[lookupName];
            }

            return current;
        }

        public object? GetValue(string name)
        {
            return GetValue(name, null, RegistryValueOptions.None);
        }

        public object? GetValue(string name, object? defaultValue)
        {
            return GetValue(name, defaultValue, RegistryValueOptions.None);
        }

        public object? GetValue(string name, object? defaultValue, RegistryValueOptions options)
        {
            string valueName = name ?? string.Empty;

            if (!values.TryGetValue(valueName, out var value))
            {
                return defaultValue;
            }

            return value;
        }

        public App.Registry.IRegistryKeyHandle CreateSubKey(string name)
        {
            return CreateSubKey(name, RegistryKeyPermissionCheck.Default, new RegistrySecurity());
        }

        public App.Registry.IRegistryKeyHandle CreateSubKey(string name, RegistryKeyPermissionCheck permissionCheck)
        {
            return CreateSubKey(name, permissionCheck, new RegistrySecurity());
        }

        public App.Registry.IRegistryKeyHandle CreateSubKey(string name, RegistryKeyPermissionCheck permissionCheck, RegistrySecurity security)
        {
            VirtualRegistryKey current = this;

            var parts = name.Split(['\\']);

            for (int m = 0; m < parts.Length; m++)
            {
                string part = parts[m];
                string lookupName = part.ToLower();

                if (!current.subKeys.ContainsKey(lookupName))
                {
                    // Only missing segments are created, each in the caller's spelling. Existing
                    // keys keep their first-used case, and every new key shares this key's view.
                    current.subKeys[lookupName] = new VirtualRegistryKey(registryView, part);
                }

                current = current.subKeys[lookupName];
            }

            return current;
        }

        public void SetValue(string name, object value)
        {
            string valueName = name ?? string.Empty;
            values[valueName] = value;
        }
        public void SetValue(string name, object value, RegistryValueKind valueKind)
        {
            string valueName = name ?? string.Empty;

            values[valueName] = value;
        }

        public void DeleteSubKey(string name)
        {
            DeleteSubKey(name, true);
        }

        /// <summary>
        /// A backslash path removes its last segment under the parent it names, and never throws
        /// when the key is missing, whatever throwOnMissing says.
        /// </summary>
        public void DeleteSubKey(string name, bool throwOnMissing)
        {
            int cut = name?.LastIndexOf('\\') ?? -1;
            if (cut >= 0)
            {
                (OpenSubKey(name.Substring(0, cut)) as VirtualRegistryKey)?.DeleteSubKey(name.Substring(cut + 1), throwOnMissing);
                // Returns here so the whole path is not also tried as a single segment below.
                return;
            }
            // A missing key is simply not removed, and no exception follows.
            subKeys.Remove(name?.ToLower());
        }

        public string[] GetValueNames()
        {
            return [.. values.Keys];
        }

        public void DeleteSubKeyTree(string name)
        {
            DeleteSubKeyTree(name, true);
        }

        public void DeleteSubKeyTree(string name, bool throwOnMissing)
        {
            // Removes a value, not a sub key; a missing name is ignored. Unlike GetValue and
            // SetValue, a null name is not mapped to the empty string.
            values.Remove(name);
        }

        public void DeleteValue(string name) => DeleteSubKeyTree(name);

        public void DeleteValue(string name, bool throwOnMissing) => DeleteSubKeyTree(name, throwOnMissing);

        public void RemoveSubKey(string name)
        {
            RemoveSubKey(name, true);
        }

        public void RemoveSubKey(string name, bool throwOnMissing)
        {
            // The name is used as one segment. Since CreateSubKey splits on backslashes, no child
            // holds one, so a backslash path matches nothing.
            subKeys.Remove(name?.ToLower());
        }

        public RegistryView GetRegistryView()
        {
            // The view given at construction, which children created through CreateSubKey share.
            return registryView;
        }
    }
}
