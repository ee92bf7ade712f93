using System.IO;
using System.Net;
using System.Text;

namespace Network
{
	public static class HttpHelper
	{
		/// <summary>
		/// Posts the text (JSON unless another content type is given) and returns the answer's body;
		/// an answer with an error status throws a WebException.
		/// </summary>
		public static string Post(string url, string data, string contentType, int timeout)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "POST";
			request.ContentType = contentType ?? "application/json";
			request.Timeout = timeout;
			byte[] body = Encoding.UTF8.GetBytes(data);
			request.ContentLength = body.Length;
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(body, 0, body.Length);
			}
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
