using Newtonsoft.Json;
using ServiceResponseCore;

namespace Responses
{
	/// <summary>
	/// Response that carries a typed payload next to the success flag and message inherited from
	/// ResponseBase.
	/// </summary>
	public class DataResponse<T> : ResponseBase
	{
		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		/// <value>
		/// The data.
		/// </value>
		[JsonProperty(PropertyName = nameof(Data))]
		public T Data { get; set; }

		/// <summary>
		/// On failure the callers pass default(T), so Data is null or zero whenever success is
		/// false.
		/// </summary>
		public DataResponse(T t, bool success, string message) : base(success, message)
		{
			Data = t;
		}
	}
}
