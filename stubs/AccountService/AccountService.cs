// Stand-in for the account / licence / payment web service, which is outside these sources.
// It serves the one endpoint the client posts to (ServiceInvoker: POST {ApiBaseUrl}/Input/Api_PostInput)
// on 127.0.0.1, reads the encrypted envelope and answers in kind. It keeps registered accounts in
// memory; it refuses every sign-in and licence call and never reports anything paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RequestEnvelopes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Security;
using ServiceResponseCore;

namespace Stubs
{
	public class AccountService : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();

		private readonly HashSet<string> accounts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public string BaseUrl { get; }

		public AccountService()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			BaseUrl = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(BaseUrl + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string body;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
				if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/Input/Api_PostInput")
				{
					context.Response.StatusCode = 404;
					context.Response.Close();
					continue;
				}
				string envelopeJson = CryptoHelper.Decrypt(JsonConvert.DeserializeObject<EncryStr<string>>(body).Data);
				ResponseBase answer = Answer(JsonConvert.DeserializeObject<RequestEnvelope>(envelopeJson));
				answer.ServerTime = DateTime.Now;
				byte[] reply = Encoding.UTF8.GetBytes(CryptoHelper.Encrypt(JsonConvert.SerializeObject(answer)));
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.Close();
			}
		}

		private ResponseBase Answer(RequestEnvelope request)
		{
			// A model that is not a JSON object (null, a plain string) names no account.
			JObject model = string.IsNullOrEmpty(request.Data) ? new JObject() : JToken.Parse(request.Data) as JObject ?? new JObject();
			string account = (string)(model["UserName"] ?? model["Email"]);
			switch (request.Name)
			{
				case "Register":
					if (string.IsNullOrEmpty(account) || !accounts.Add(account))
					{
						return new ResponseBase(false, "account exists or is empty");
					}
					return new ResponseBase(true, "registered");
				case "Account/IsRepeatAccount":
					bool known = account != null && accounts.Contains(account);
					return new ResponseBase(!known, known ? "account exists" : "account is free");
				default:
					// Sign-in, licence, payment and every other call: refused, nothing is paid.
					return new ResponseBase(false, "refused by the stand-in service");
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
