namespace ClientRequestModels
{
	/// <summary>
	/// A request model that carries the client's version, machine and user; ServiceInvoker fills
	/// these fields before posting.
	/// </summary>
	public class ClientInfo
	{
		public string ClientVersion { get; set; }

		public string OS { get; set; }

		public string ComputerName { get; set; }

		public string SysMAC { get; set; }

		public string SysDeviceId { get; set; }

		public string Language { get; set; }

		public string AppUserId { get; set; }
	}
}
