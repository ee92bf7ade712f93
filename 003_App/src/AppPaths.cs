using System;
using System.IO;
using SettingsPersistence;

/// <summary>
/// The folders and files the programs keep their data in: all under the settings data folder of
/// SettingsStore, except the program's own folder and the local (per machine user) folder.
/// </summary>
public static class AppPaths
{
	public static string DataDirectory => SettingsStore.DataFolder();

	public static string CachesPathName => SettingsStore.CacheFolder();

	public static string ExecutablePath => AppDomain.CurrentDomain.BaseDirectory;

	public static string LocalAppFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LookupStrings.Get(46322));

	public static string LOCAL_FOLDER_NAME => LocalAppFolder;

	public static string APPS_FILE_NAME => "apps.json";

	public static string IconCacheFile => "IconCache.json";

	public static string IconCacheDirectory => Directory.CreateDirectory(Path.Combine(CachesPathName, "Icons")).FullName;

	public static string IconCacheFolder => IconCacheDirectory;

	public static string IconSaveFolder => Path.Combine(DataDirectory, "Icons");

	public static string ImagesDirectory => Directory.CreateDirectory(Path.Combine(DataDirectory, "Images")).FullName;

	public static string PreviewCacheDirectory => Path.Combine(CachesPathName, "Preview");

	public static string WallpaperCacheDir => Path.Combine(CachesPathName, "Wallpaper");

	public static string LoginInfo => Path.Combine(DataDirectory, "login.json");

	public static string HelpFile => Path.Combine(ExecutablePath, "Help.chm");

	public static string GetDataDirectory() => DataDirectory;

	public static string GetDataPath()
	{
		return DataDirectory + Path.DirectorySeparatorChar;
	}

	public static string GetWallpaperConfigPath()
	{
		return Path.Combine(DataDirectory, "wallpaper.json");
	}

	/// <summary>Removes the caches the program made (icons, previews, wallpapers).</summary>
	public static void Cleanup()
	{
		if (Directory.Exists(CachesPathName))
		{
			Directory.Delete(CachesPathName, true);
		}
	}
}
