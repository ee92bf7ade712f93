using System;
using Newtonsoft.Json;

namespace ServiceResponseCore
{
	/// <summary>
	/// The web service's answer: whether the call succeeded, its message and the server's time.
	/// </summary>
	public class ResponseBase
	{
		[JsonProperty(PropertyName = nameof(Success))]
		public bool Success { get; set; }

		[JsonProperty(PropertyName = nameof(Message))]
		public string Message { get; set; }

		[JsonProperty(PropertyName = nameof(ServerTime))]
		public DateTime? ServerTime { get; set; }

		public ResponseBase(bool success, string message)
		{
			Success = success;
			Message = message;
		}

		public bool IsSuccess()
		{
			return Success;
		}

		public string GetMessage()
		{
			return Message;
		}
	}
}
