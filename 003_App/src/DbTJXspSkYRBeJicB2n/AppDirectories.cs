using System;

namespace DbTJXspSkYRBeJicB2n
{
	public static class AppDirectories
	{
		public static string AppDataFolder => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
	}
}
