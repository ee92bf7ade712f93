using Newtonsoft.Json;

namespace YDIZGIse1lkB9mwpGpa
{
	public static class ResultConverter
	{
		/// <summary>The service's JSON answer as T.</summary>
		public static T qA5bXyZqygt<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
