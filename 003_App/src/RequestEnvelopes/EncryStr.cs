namespace RequestEnvelopes
{
	/// <summary>The body posted when the envelope is encrypted.</summary>
	public class EncryStr<T>
	{
		public T Data { get; set; }

		public EncryStr(T data)
		{
			Data = data;
		}
	}
}
