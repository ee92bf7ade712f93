using System;

namespace SettingsPersistence
{
	public static class AppDirectories
	{
		public static string AppDataFolder => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
	}
}
