using Configuration;

namespace WebTransfer
{
	public static class ServiceEndpoints
	{
		/// <summary>The upload address of the web service (the licence key is appended to it).</summary>
		public static string UploadBaseUrl => ServerConfig.ApiBaseUrl + "/Upload/";
	}
}
