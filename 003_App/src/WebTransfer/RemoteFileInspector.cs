using System.Net;

namespace WebTransfer
{
	public static class RemoteFileInspector
	{
		/// <summary>The size the server gives for the file at url; -1 when it gives none or the request fails.</summary>
		public static long GetRemoteFileSize(string url)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "HEAD";
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					return response.ContentLength;
				}
			}
			catch (WebException)
			{
				return -1;
			}
		}
	}
}
