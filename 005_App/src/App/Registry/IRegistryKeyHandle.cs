using System;
using Microsoft.Win32;
using System.Security.AccessControl;

namespace App.Registry
{
    /// <summary>
    /// Represents a key-level node in the Windows Registry, with the operations
    /// of <see cref="Microsoft.Win32.RegistryKey"/>.
    /// </summary>
    public interface IRegistryKeyHandle : IDisposable
    {
        #region Operations

        /// <summary>Retrieves a list of subkey names.</summary>
        /// <returns>A list of subkey names.</returns>
        string[] GetSubKeyNames();

        /// <summary>Retrieves a subkey.</summary>
        /// <param name="name">Name or path of subkey to open.</param>
        /// <returns>The subkey requested, or null if the operation failed.</returns>
        IRegistryKeyHandle OpenSubKey(string name);

        /// <summary>Retrieves a subkey.</summary>
        /// <param name="name">Name or path of subkey to open.</param>
        /// <param name="writeable">True if the subkey could be updated.</param>
        /// <returns>The subkey requested, or null if the operation failed.</returns>
        IRegistryKeyHandle OpenSubKey(string name, bool writeable);

        /// <summary>Retrieves a subkey.</summary>
        /// <param name="name">Name or path of subkey to open.</param>
        /// <param name="permissionCheck">Permission check for the subkey.</param>
        /// <returns>The subkey requested, or null if the operation failed.</returns>
		IRegistryKeyHandle OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck);

        /// <summary>Retrieves a subkey.</summary>
        /// <param name="name">Name or path of subkey to open.</param>
        /// <param name="permissionCheck">Permission check for the subkey.</param>
        /// <param name="rights">Access rights requested.</param>
        /// <returns>The subkey requested, or null if the operation failed.</returns>
		IRegistryKeyHandle OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck, RegistryRights rights);

        /// <summary>Retrieves the value associated with the specified name.</summary>
        /// <param name="name">Name of value to look for.</param>
        object GetValue(string name);

        /// <summary>Retrieves the value associated with the specified name,
        /// or the default value if the name is not found.</summary>
        /// <param name="name">Name of value to look for.</param>
        /// <param name="defaultValue">Value to return if name is not found.</param>
        object GetValue(string name, object defaultValue);

        /// <summary>Retrieves the value associated with the specified name,
        /// or the default value if the name is not found.</summary>
        /// <param name="name">Name of value to look for.</param>
        /// <param name="defaultValue">Value to return if name is not found.</param>
        /// <param name="options">One of the RegistryValueOptions enum values.</param>
        object GetValue(string name, object defaultValue,
			RegistryValueOptions options);

        /// <summary>Creates or opens a subkey.</summary>
        /// <param name="path">Name or path of subkey to create.</param>
        IRegistryKeyHandle CreateSubKey(string path);

        /// <summary>Creates or opens a subkey.</summary>
        /// <param name="path">Name or path of subkey to create.</param>
        /// <param name="permissionCheck">Permission check for the subkey.</param>
        IRegistryKeyHandle CreateSubKey(string path,
			RegistryKeyPermissionCheck permissionCheck);

        /// <summary>Creates or opens a subkey.</summary>
        /// <param name="path">Name or path of subkey to create.</param>
        /// <param name="permissionCheck">Permission check for the subkey.</param>
        /// <param name="registrySecurity">Access control security for the subkey.</param>
        IRegistryKeyHandle CreateSubKey(string path,
			RegistryKeyPermissionCheck permissionCheck,
			RegistrySecurity registrySecurity);

        /// <summary>Sets the specified name/value pair.</summary>
        /// <param name="name">Name of value to store.</param>
        /// <param name="value">Value to store.</param>
        void SetValue(string name, object value);

        /// <summary>Sets the name/value pair on the specified RegistryValueKind.</summary>
        /// <param name="name">Name of value to store.</param>
        /// <param name="value">Value to store.</param>
        /// <param name="valueKind">RegistryValueKind under which to store it.</param>
        void SetValue(string name, object value,
			RegistryValueKind valueKind);

        /// <summary>Deletes the specified subkey.</summary>
        /// <param name="path">Subkey to delete.</param>
        void DeleteSubKey(string path);

        /// <summary>Deletes the specified subkey.</summary>
        /// <param name="path">Subkey to delete.</param>
        /// <param name="raiseOnMissingSubKey">True to raise an error if the subkey could not be found.</param>
        void DeleteSubKey(string path, bool raiseOnMissingSubKey);

        /// <summary>Retrieves a list of value names.</summary>
        /// <returns>A list of value names.</returns>
        string[] GetValueNames();

        /// <summary>Removes the specified subkey and all its child subkeys and values.</summary>
        /// <param name="path">Subkey to delete.</param>
        void DeleteSubKeyTree(string path);

        /// <summary>Removes the specified subkey and all its child subkeys and values.</summary>
        /// <param name="path">Subkey to delete.</param>
        /// <param name="raiseOnMissingSubKey">True to raise an error if the subkey could not be found.</param>
        void DeleteSubKeyTree(string path, bool raiseOnMissingSubKey);

        /// <summary>Removes an individual value from the key.</summary>
        /// <param name="name">Name of value to remove.</param>
        void DeleteValue(string name);

        /// <summary>Removes an individual value from the key.</summary>
        /// <param name="name">Name of value to remove.</param>
        /// <param name="raiseOnMissingValue">True to raise an error if the value could not be found.</param>
        void DeleteValue(string name, bool raiseOnMissingValue);

        /// <summary>Read-only property to retrieve the key's name.</summary>
        /// <value>Name of key.</value>
        string Name { get; }

        #endregion
    }
}
