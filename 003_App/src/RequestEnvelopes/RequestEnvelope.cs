using System;

namespace RequestEnvelopes
{
	/// <summary>
	/// One call to the web service: the method name, the caller's token, the model as JSON and the
	/// times of the client and of the server's last answer.
	/// </summary>
	public class RequestEnvelope
	{
		public string Name { get; set; }

		public DateTime PostTime { get; set; }

		public string TokenKey { get; set; }

		public string Data { get; set; }

		public DateTime ServerTime { get; set; }
	}
}
