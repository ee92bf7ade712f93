using ServiceResponseCore;

namespace WebTransfer
{
	/// <summary>The upload service's answer.</summary>
	public class UploadResult : ResponseBase
	{
		public UploadResult(bool success, string message) : base(success, message)
		{
		}
	}
}
