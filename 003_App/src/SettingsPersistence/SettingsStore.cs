/*
 * Keeps two settings files in a data folder under the application data folder, with a cache
 * subfolder inside it. The static constructor sets both paths, then calls EnsureFolders, which
 * creates the cache folder and writes defaults for any missing file. Loads fall back to defaults
 * when a file is absent or loads as null.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using AppSettings = SettingsModels.UserSettings;

namespace SettingsPersistence
{
	public class SettingsStore {
		private static readonly string dataFolder;
		private static readonly string cacheFolder;
		public static string DataFolder() {
			return dataFolder;
		}
		public static string CacheFolder() {
			return cacheFolder;
		}
		static SettingsStore() {
			dataFolder = Path.Combine(AppDirectories.AppDataFolder, LookupStrings.Get(46322));
			// Built from DataFolder(), so dataFolder must be assigned first.
			cacheFolder = Path.Combine(DataFolder(), LookupStrings.Get(39128));
			EnsureFolders();
		}
		public static void EnsureFolders() {
			// CreateDirectory also creates the data folder above the cache folder, so the default
			// saves below have a directory to write into.
			if (!Directory.Exists(CacheFolder()))
			{
				Directory.CreateDirectory(CacheFolder());
			}
			if (!File.Exists(Path.Combine(DataFolder(), LookupStrings.Get(46336))))
			{
				SaveSettings(SettingsDefaults.CreateDefaultSettings(), null);
			}
			if (!File.Exists(Path.Combine(DataFolder(), LookupStrings.Get(46368))))
			{
				SaveUserSettings(SettingsDefaults.CreateDefaultUserSettings(), null);
			}
		}
		public static void Initialize() {
		}
		public static AppSettings LoadSettings() {
			string a = Path.Combine(DataFolder(), LookupStrings.Get(46336));
			AppSettings b = null;
			if (File.Exists(a))
			{
				// Load errors are logged and leave b null, so defaults are returned instead.
				try
				{
					b = FileSerializer.Load<AppSettings>(a, true);
				}
				catch (Exception ex)
				{
					Logger.Error(ex, LookupStrings.Get(46398));
				}
			}
			if (b == null)
			{
				b = SettingsDefaults.CreateDefaultSettings();
			}
			return b;
		}
		public static void SaveSettings(AppSettings a, string b = null) {
			if (string.IsNullOrEmpty(b))
			{
				b = Path.Combine(DataFolder(), LookupStrings.Get(46336));
			}
			FileSerializer.Save(a, b, true);
		}
		public static AppSettings LoadUserSettings() {
			string a = Path.Combine(DataFolder(), LookupStrings.Get(46368));
			AppSettings b = null;
			// Unlike LoadSettings, exceptions from Load are not caught here.
			if (File.Exists(a))
			{
				b = FileSerializer.Load<AppSettings>(a, true);
			}
			if (b == null)
			{
				b = SettingsDefaults.CreateDefaultUserSettings();
			}
			return b;
		}
		public static void SaveUserSettings(AppSettings a, string b = null) {
			if (string.IsNullOrEmpty(b))
			{
				b = Path.Combine(DataFolder(), LookupStrings.Get(46368));
			}
			FileSerializer.Save(a, b, true);
		}
		/// <summary>
		/// Each listed code maps to the PathKind of the same name, and any other code yields
		/// PathKind.None.
		/// </summary>
		public static PathKind ToPathKind(PathTypeCode a) {
			PathKind b = PathKind.None;
			switch (a)
			{
			case PathTypeCode.File:
				b = PathKind.File;
				break;
			case PathTypeCode.Directory:
				b = PathKind.Directory;
				break;
			case PathTypeCode.Drive:
				b = PathKind.Drive;
				break;
			}
			return b;
		}
		public SettingsStore() {
		}
	}
}
