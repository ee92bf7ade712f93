/*
 * Registers and unregisters a shell extension type with Windows. It writes a class key under
 * HKEY_CLASSES_ROOT named from a looked-up prefix and the type's GUID, then adds a location entry
 * chosen by the attribute's Source, calls RegisterClassId and tells the shell that associations
 * changed. CreateExtensionInfo builds the attribute by creating the type and invoking a looked-up
 * method on it, and the constructor pairs that attribute with the type. Register and Unregister
 * run their steps in the same order, class key first and then location, and both do nothing when
 * the attribute is null. Icon resources embedded in the assembly are saved as files beside it so
 * the registry can point to them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using Attributes;
using zr3ZjXTUhMG6UaR0MoJ;
using Interop;
using Interop.RootLocations;
using Microsoft.Win32;
using Options;
using ResourceStrings;

namespace ShellExtension
{
	using NativeMethods = Interop.NativeMethods;

	/// <summary>
	/// Holds one extension type and its attribute, both fixed at construction, and builds each
	/// registry path from the type's GUID formatted with the same looked-up format string.
	/// </summary>
	internal class ShellExtensionRegistrar
	{
		internal ShellExtensionRegistrar(Type extensionType, ShellFolderAttribute attribute)
		{
			this.extensionType = extensionType;
			this.attribute = attribute;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ShellFolderAttribute CreateExtensionInfo(Type type)
		{
			// CreateInstance needs a parameterless constructor and throws when none exists. A type
			// that is not an AutomationHost gives null, which Register and Unregister treat as
			// nothing to do.
			object obj = Activator.CreateInstance(type);
			if (obj == null)
			{
				return null;
			}
			if (!(obj is AutomationHost))
			{
				return null;
			}
			MethodInfo method = type.GetMethod(StringLookup.GetString(2774));
			if (method == null)
			{
				return null;
			}
			// The method is invoked with no arguments, and a return value that is not a
			// ShellFolderAttribute becomes null through the as cast.
			return method.Invoke(obj, null) as ShellFolderAttribute;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Register()
		{
			try
			{
				if (this.attribute != null)
				{
					// The class key is written before the location entry and before
					// RegisterClassId, so the notification at the end follows all of the writes.
					this.WriteClassKey();
					this.RegisterLocation();
					NativeMethods.RegisterClassId(this.extensionType);
					NativeMethods.SHChangeNotify(ShellNotifications.ShellChangeEvent.AssociationChanged, ShellNotificationFlags.ShellChangeEvent.IdList, IntPtr.Zero, IntPtr.Zero);
				}
			}
			catch (Exception)
			{
				// Exceptions, including registry access failures, reach the caller unchanged.
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Unregister()
		{
			// Any failure during removal is swallowed and the steps after it are skipped, so a
			// partial removal ends without an error.
			try
			{
				if (this.attribute != null)
				{
					this.DeleteClassKey();
					this.UnregisterLocation();
					NativeMethods.UnregisterClassId(this.extensionType);
					NativeMethods.SHChangeNotify(ShellNotifications.ShellChangeEvent.AssociationChanged, ShellNotificationFlags.ShellChangeEvent.IdList, IntPtr.Zero, IntPtr.Zero);
				}
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteClassKey()
		{
			using (RegistryKey registryKey = this.OpenClassKey())
			{
				using (RegistryKey registryKey2 = registryKey.CreateSubKey(StringLookup.GetString(2810)))
				{
					// The flags are cast through uint to int so SetValue stores a DWORD. A value
					// with the high bit set becomes a negative int but keeps its bit pattern.
					uint num = (uint)((int)this.attribute.Attributes);
					registryKey2.SetValue(StringLookup.GetString(2836), (int)num);
					registryKey2.SetValue(StringLookup.GetString(2860), "");
					registryKey2.SetValue(StringLookup.GetString(2894), "");
				}
				// Each extraData entry becomes a named value on the class key, keyed by the
				// entry's ToString. A later entry whose key has the same text overwrites the
				// earlier one.
				foreach (object obj in this.attribute.extraData)
				{
					DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
					registryKey.SetValue(dictionaryEntry.Key.ToString(), dictionaryEntry.Value);
				}
				registryKey.SetValue(null, this.attribute.Name);
				if (this.attribute.InfoTip != null)
				{
					registryKey.SetValue(StringLookup.GetString(2928), this.attribute.InfoTip);
				}
				// Caption is used as the icon resource name and Order as the icon index.
				// GetIconLocation explains the two forms the result can take.
				string text = ShellExtensionRegistrar.GetIconLocation(this.attribute.Caption, this.attribute.Order, this.extensionType);
				if (text != null && text != string.Empty)
				{
					using (RegistryKey registryKey3 = registryKey.CreateSubKey(StringLookup.GetString(2946)))
					{
						registryKey3.SetValue(null, text);
					}
				}
				// The handler value is written only for ControlPanel targets with a non-None
				// handler, and it is stored as a DWORD.
				if (this.attribute.Source == RegistrationTarget.ControlPanel && this.attribute.Handler != WindowFlags.None)
				{
					registryKey.SetValue(StringLookup.GetString(2972), unchecked((int)(uint)this.attribute.Handler));
				}
			}
		}

		/// <summary>
		/// Without a comma, the resource is read as a manifest resource stream name. With a comma,
		/// the text before it, minus a looked-up substring, is a ResourceManager base name and the
		/// text after it is the entry name, so "A.Res,Icon1" loads entry Icon1 from base A.Res.
		/// Null or empty input gives null, and so does a resource that is missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Icon LoadIcon(Type type, string resource)
		{
			if (resource == null || resource.Length == 0)
			{
				return null;
			}
			int num = resource.IndexOf(',');
			Icon icon = null;
			if (num == -1)
			{
				Stream manifestResourceStream = type.Assembly.GetManifestResourceStream(resource);
				if (manifestResourceStream != null)
				{
					icon = new Icon(manifestResourceStream);
					manifestResourceStream.Close();
				}
			}
			else
			{
				string baseName = resource.Substring(0, num).Replace(StringLookup.GetString(3056), "");
				string name = resource.Substring(num + 1);
				ResourceManager resourceManager = new ResourceManager(baseName, type.Assembly);
				icon = (resourceManager.GetObject(name) as Icon);
				resourceManager.ReleaseAllResources();
			}
			return icon;
		}

		/// <summary>
		/// When no icon loads, the result is the icon name, or the assembly path if the name is
		/// empty, joined to the index by a looked-up separator. When an icon loads, it is saved to
		/// a file with that name in the assembly's directory. A looked-up extension is added if the
		/// lowercased path lacks it, and the path plus a looked-up suffix is returned without using
		/// the index.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetIconLocation(string iconName, int iconIndex, Type type)
		{
			Icon icon = ShellExtensionRegistrar.LoadIcon(type, iconName);
			if (icon == null)
			{
				return ((iconName == string.Empty) ? type.Assembly.Location : iconName) + StringLookup.GetString(3080) + iconIndex.ToString();
			}
			string text = type.Assembly.Location;
			text = Path.GetDirectoryName(text);
			text = Path.Combine(text, iconName);
			if (!text.ToLower().EndsWith(StringLookup.GetString(3086)))
			{
				text += StringLookup.GetString(3086);
			}
			// File.Create replaces any existing file at that path, so each registration writes the
			// icon again. The icon is disposed here once it is saved.
			Stream stream = File.Create(text);
			icon.Save(stream);
			stream.Close();
			icon.Dispose();
			return text + StringLookup.GetString(3098);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterLocation()
		{
			// FileSystemFolder turns the directory named by Label into a shell folder. It creates
			// the directory if needed, writes a marker file inside that names the GUID, hides the
			// marker and marks the directory System and ReadOnly. An empty Label skips all of
			// this.
			if (this.attribute.Source == RegistrationTarget.FileSystemFolder)
			{
				if (this.attribute.Label == string.Empty)
				{
					return;
				}
				if (!Directory.Exists(this.attribute.Label))
				{
					Directory.CreateDirectory(this.attribute.Label);
				}
				DirectoryInfo directoryInfo = new DirectoryInfo(this.attribute.Label);
				string text = Path.Combine(directoryInfo.FullName, StringLookup.GetString(3106));
				// A failure writing the marker is ignored. The hidden attribute below is still
				// applied, and it throws if the file was never created, which Register passes on to
				// its caller.
				try
				{
					using (StreamWriter streamWriter = File.CreateText(text))
					{
						streamWriter.WriteLine(StringLookup.GetString(3132));
						streamWriter.WriteLine(StringLookup.GetString(3170) + this.extensionType.GUID.ToString(StringLookup.GetString(1510)));
						streamWriter.Close();
					}
				}
				catch
				{
				}
				FileInfo fileInfo = new FileInfo(text);
				fileInfo.Attributes |= FileAttributes.Hidden;
				// The bits are OR-ed in so the existing attributes stay, and UnregisterLocation
				// clears only these two.
				directoryInfo.Attributes |= (FileAttributes.System | FileAttributes.ReadOnly);
				return;
			}
			// FileType writes under the HKCR key named by Verb: a value holding the GUID, an empty
			// value, and a subkey whose default value is a looked-up string. Returning inside the
			// using still disposes the key.
			if (this.attribute.Source == RegistrationTarget.FileType)
			{
				using (RegistryKey registryKey = Registry.ClassesRoot.CreateSubKey(this.attribute.Verb))
				{
					registryKey.SetValue(StringLookup.GetString(2810), this.extensionType.GUID.ToString(StringLookup.GetString(1510)));
					registryKey.SetValue(StringLookup.GetString(3186), string.Empty);
					using (RegistryKey registryKey2 = registryKey.CreateSubKey(StringLookup.GetString(3214)))
					{
						registryKey2.SetValue(string.Empty, StringLookup.GetString(3254));
					}
					return;
				}
			}
			// Every other target adds a GUID-named subkey, with Name as its default value, under
			// the namespace key from OpenNamespaceKey.
			using (RegistryKey registryKey3 = this.OpenNamespaceKey())
			{
				using (RegistryKey registryKey4 = registryKey3.CreateSubKey(this.extensionType.GUID.ToString(StringLookup.GetString(1510))))
				{
					registryKey4.SetValue(null, this.attribute.Name);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private RegistryKey OpenClassKey()
		{
			// CreateSubKey opens the key if it exists and creates it otherwise, so both
			// registration and removal come through here.
			return Registry.ClassesRoot.CreateSubKey(StringLookup.GetString(1516) + this.extensionType.GUID.ToString(StringLookup.GetString(1510)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private RegistryKey OpenNamespaceKey()
		{
			// Only LocalMachine writes under HKLM, and every other scope falls back to HKCU.
			// Writing to HKLM normally needs elevated rights, and the failure is passed on by
			// Register.
			if (this.attribute.Flags == FolderFlags.LocalMachine)
			{
				// The path is a looked-up prefix, then the segment for Source, then a looked-up
				// suffix. A target that GetRootKeyName has no case for leaves the middle empty.
				return Registry.LocalMachine.CreateSubKey(StringLookup.GetString(3284) + this.GetRootKeyName(this.attribute.Source) + StringLookup.GetString(3390));
			}
			return Registry.CurrentUser.CreateSubKey(StringLookup.GetString(3284) + this.GetRootKeyName(this.attribute.Source) + StringLookup.GetString(3390));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetRootKeyName(RegistrationTarget target)
		{
			// RegisterLocation and UnregisterLocation return before reaching here for
			// FileSystemFolder and FileType. Any other target not listed gets an empty segment.
			switch (target)
			{
			case RegistrationTarget.ControlPanel:
				return StringLookup.GetString(3414);
			case RegistrationTarget.desktopbarTray:
				return StringLookup.GetString(3442);
			case RegistrationTarget.MyComputer:
				return StringLookup.GetString(3460);
			case RegistrationTarget.NetworkPlaces:
				return StringLookup.GetString(3484);
			case RegistrationTarget.RemoteComputer:
				return StringLookup.GetString(3526);
			case RegistrationTarget.UserFiles:
				return StringLookup.GetString(3596);
			default:
				return string.Empty;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DeleteClassKey()
		{
			using (RegistryKey registryKey = this.OpenClassKey())
			{
				// Passing false means a missing subkey or value is not an error.
				registryKey.DeleteSubKey(StringLookup.GetString(2810), false);
				registryKey.DeleteValue(StringLookup.GetString(2928), false);
				registryKey.DeleteSubKey(StringLookup.GetString(2946), false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UnregisterLocation()
		{
			if (this.attribute.Source == RegistrationTarget.FileSystemFolder)
			{
				if (this.attribute.Label == string.Empty)
				{
					return;
				}
				DirectoryInfo directoryInfo = new DirectoryInfo(this.attribute.Label);
				try
				{
					// Clearing System and ReadOnly may fail without stopping the method, so the
					// marker file delete still runs.
					FileAttributes fileAttributes = directoryInfo.Attributes;
					fileAttributes &= ~(FileAttributes.System | FileAttributes.ReadOnly);
					directoryInfo.Attributes = fileAttributes;
				}
				catch
				{
				}
				string path = Path.Combine(directoryInfo.FullName, StringLookup.GetString(3106));
				try
				{
					File.Delete(path);
					return;
				}
				catch
				{
					return;
				}
			}
			if (this.attribute.Source == RegistrationTarget.FileType)
			{
				// DeleteSubKeyTree removes the Verb key and everything under it, and it throws if
				// the key is absent, which Unregister swallows.
				Registry.ClassesRoot.DeleteSubKeyTree(this.attribute.Verb);
				return;
			}
			using (RegistryKey registryKey = this.OpenNamespaceKey())
			{
				registryKey.DeleteSubKey(this.extensionType.GUID.ToString(StringLookup.GetString(1510)), false);
			}
		}

		/// <summary>
		/// Returns a looked-up display label for three targets and an empty string for every other
		/// target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetTargetLabel(RegistrationTarget target)
		{
			string result = string.Empty;
			switch (target)
			{
			case RegistrationTarget.ControlPanel:
				result = StringLookup.GetString(3628);
				break;
			case RegistrationTarget.MyComputer:
				result = StringLookup.GetString(3796);
				break;
			case RegistrationTarget.NetworkPlaces:
				result = StringLookup.GetString(3882);
				break;
			}
			return result;
		}

		/// <summary>
		/// This is null when CreateExtensionInfo found no attribute, and Register and Unregister
		/// then do nothing.
		/// </summary>
		private readonly ShellFolderAttribute attribute;

		private readonly Type extensionType;
	}
}
