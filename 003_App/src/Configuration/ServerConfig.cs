using System.Configuration;

namespace Configuration
{
	/// <summary>
	/// Where the account, licence and payment web service is reached: the "ApiBaseUrl" setting
	/// of the program's .config file, by default this machine.
	/// </summary>
	public static class ServerConfig
	{
		public static string ApiBaseUrl { get; set; } = ConfigurationManager.AppSettings["ApiBaseUrl"] ?? "http://127.0.0.1:8731";
	}
}
