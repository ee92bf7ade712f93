/*
 * Loads logging settings once from a machine-wide registry key and can write them back. Current
 * runs Load lazily on first use; with PublicationOnly, simultaneous first callers may each run
 * Load, but every caller gets the same stored result. SaveSettings persists whatever Current
 * holds, so edits to the returned object reach the registry only through it.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using LoggingConfiguration;

namespace LoggingConfigurationAccess

{

	public static class LoggingConfig

	{

		private static readonly Lazy<LoggingSettings> CurrentSettings = new Lazy<LoggingSettings>(Load, LazyThreadSafetyMode.PublicationOnly);



		private static LoggingSettings Load()

		{

			LoggingSettings defaults = new LoggingSettings();

			// These disabled defaults are what callers get when the product key is absent.
			defaults.SetEnabled(false);

			defaults.LoggingMode = ShellFlags.Disabled;

			LoggingSettings settings = defaults;

			// Matching the view to OS bitness makes a 32-bit process read the 64-bit hive instead
			// of the redirected one.
			using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))

			{

				using RegistryKey productKey = baseKey.OpenSubKey("Software\\VelnoNor\\CyneBex Core Experience", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);

				if (productKey == null)

				{

					return settings;

				}

				// The key merely existing turns logging on; the mode still comes from the Logging
				// value.
				settings.SetEnabled(true);

				settings.LoggingMode = (ShellFlags)productKey.GetValue("Logging", ShellFlags.Disabled);

				// Null when no LogPath value is stored.
				settings.LogPath = (string)productKey.GetValue("LogPath");

			}

			return settings;

		}



		public static void SaveSettings()

		{

			using RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

			using RegistryKey productKey = baseKey.CreateSubKey("Software\\VelnoNor\\CyneBex Core Experience", RegistryKeyPermissionCheck.ReadWriteSubTree);

			if (productKey == null)

			{

				throw new InvalidOperationException("Failed to create/open registry key.");

			}

			productKey.SetValue("Logging", Current().LoggingMode, RegistryValueKind.DWord);

			// A null path is stored as an empty string; ExpandString lets environment variables in
			// the path be expanded when read back.
			productKey.SetValue("LogPath", Current().LogPath ?? "", RegistryValueKind.ExpandString);

		}



		public static LoggingSettings Current()

		{

			return CurrentSettings.Value;

		}

	}

}
