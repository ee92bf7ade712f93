using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace ClientMachineInfo
{
	public class SystemInfo
	{
		public string OS { get; set; }

		public string ComputerName { get; set; }

		/// <summary>The address of the first working network card that is no loopback, or null.</summary>
		public string GetMacAddress()
		{
			NetworkInterface card = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
			return card?.GetPhysicalAddress().ToString();
		}
	}
}
