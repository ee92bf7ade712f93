using System;
using Newtonsoft.Json;

namespace WebTransfer
{
	public static class ResultConverter
	{
		/// <summary>
		/// The service's JSON answer as T. A failure comes as plain text (FileTransferClient): it
		/// becomes a failed T (success, message) with that text.
		/// </summary>
		public static T ParseResult<T>(string json)
		{
			try
			{
				return JsonConvert.DeserializeObject<T>(json);
			}
			catch (JsonException)
			{
				return (T)Activator.CreateInstance(typeof(T), false, json);
			}
		}
	}
}
