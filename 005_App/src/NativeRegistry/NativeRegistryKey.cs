/*
 * Wraps one Microsoft.Win32 RegistryKey behind IRegistryKeyHandle and passes each call through to
 * it. Every sub key it opens or creates comes back in a new wrapper that owns that key and must be
 * disposed separately. Several members forward under other names: DeleteSubKey removes a whole
 * tree, DeleteSubKeyTree and DeleteValue remove a value, and RemoveSubKey does the single-key
 * delete.
 */
using Microsoft.Win32;
using System;
using System.Text;
using App.Registry;

namespace NativeRegistry
{
    public class NativeRegistryKey : IRegistryKeyHandle, IDisposable
    {
        /// <summary>
        /// Owned by this wrapper and closed by Dispose, so the wrapper must not be used afterwards.
        /// </summary>
        private readonly RegistryKey key;

        public NativeRegistryKey(RegistryKey registryKey)
        {
            // A null key is rejected here instead of failing on the first forwarded call.
            key = registryKey ?? throw new ArgumentNullException(ResourceStrings.StringLookup.GetString(23590));
        }

        public void Dispose()
        {
            key.Dispose();
        }

        public string[] GetSubKeyNames()
        {
            return key.GetSubKeyNames();
        }

        public IRegistryKeyHandle OpenSubKey(string name)
        {
            RegistryKey? subKey = key.OpenSubKey(name);
            // A missing sub key gives null despite the non-nullable return type, so callers must
            // check the result.
            return subKey == null ? null! : new NativeRegistryKey(subKey);
        }

        public IRegistryKeyHandle OpenSubKey(string name, bool writable)
        {
            RegistryKey? subKey = key.OpenSubKey(name, writable);
            return subKey == null ? null! : new NativeRegistryKey(subKey);
        }

        public IRegistryKeyHandle OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck)
        {
            RegistryKey? subKey = key.OpenSubKey(name, permissionCheck);
            return subKey == null ? null! : new NativeRegistryKey(subKey);
        }

        public IRegistryKeyHandle OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck, System.Security.AccessControl.RegistryRights rights)
        {
            RegistryKey? subKey = key.OpenSubKey(name, permissionCheck, rights);
            return subKey == null ? null! : new NativeRegistryKey(subKey);
        }

        public object? GetValue(string name)
        {
            return key.GetValue(name);
        }

        public object? GetValue(string name, object? defaultValue)
        {
            return key.GetValue(name, defaultValue);
        }

        public object? GetValue(string name, object? defaultValue, RegistryValueOptions options)
        {
            return key.GetValue(name, defaultValue, options);
        }

        public IRegistryKeyHandle CreateSubKey(string name)
        {
            // The result is wrapped without a null check; an existing sub key of that name is
            // opened rather than recreated.
            return new NativeRegistryKey(key.CreateSubKey(name)!);
        }

        public IRegistryKeyHandle CreateSubKey(string name, RegistryKeyPermissionCheck permissionCheck)
        {
            return new NativeRegistryKey(key.CreateSubKey(name, permissionCheck)!);
        }

        public IRegistryKeyHandle CreateSubKey(string name, RegistryKeyPermissionCheck permissionCheck, System.Security.AccessControl.RegistrySecurity security)
        {
            return new NativeRegistryKey(key.CreateSubKey(name, permissionCheck, security)!);
        }

        public void SetValue(string name, object value)
        {
            key.SetValue(name, value);
        }

        public void SetValue(string name, object value, RegistryValueKind valueKind)
        {
            key.SetValue(name, value, valueKind);
        }

        public void DeleteSubKey(string name)
        {
            // Removes the named key together with all its sub keys, unlike RemoveSubKey.
            key.DeleteSubKeyTree(name);
        }

        public void DeleteSubKey(string name, bool throwOnMissing)
        {
            key.DeleteSubKeyTree(name, throwOnMissing);
        }

        public string[] GetValueNames()
        {
            return key.GetValueNames();
        }

        public void DeleteSubKeyTree(string name)
        {
            // Deletes a value of this key, not a sub key; both DeleteValue overloads end up here.
            key.DeleteValue(name);
        }

        public void DeleteSubKeyTree(string name, bool throwOnMissing)
        {
            key.DeleteValue(name, throwOnMissing);
        }

        public void DeleteValue(string name) => DeleteSubKeyTree(name);

        public void DeleteValue(string name, bool throwOnMissing) => DeleteSubKeyTree(name, throwOnMissing);

        public void RemoveSubKey(string name)
        {
            // The single-key delete: RegistryKey.DeleteSubKey throws InvalidOperationException
            // while the key still has sub keys.
            key.DeleteSubKey(name);
        }

        public void RemoveSubKey(string name, bool throwOnMissing)
        {
            key.DeleteSubKey(name, throwOnMissing);
        }

        /// <summary>
        /// The wrapped key's full path including its hive, unlike the single segment a
        /// VirtualRegistryKey reports.
        /// </summary>
        public string Name => key.Name;
    }
}
