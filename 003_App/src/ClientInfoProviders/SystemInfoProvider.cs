using System;
using ClientMachineInfo;

namespace ClientInfoProviders
{
	public static class SystemInfoProvider
	{
		private static SystemInfo systemInfo;

		public static SystemInfo GetSystemInfo()
		{
			if (systemInfo == null)
			{
				systemInfo = new SystemInfo { OS = Environment.OSVersion.ToString(), ComputerName = Environment.MachineName };
			}
			return systemInfo;
		}
	}
}
