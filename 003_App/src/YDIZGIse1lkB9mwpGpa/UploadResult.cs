using YY0PdVSxM4g7VRtlJWr;

namespace YDIZGIse1lkB9mwpGpa
{
	/// <summary>The upload service's answer.</summary>
	public class UploadResult : ResponseBase
	{
		public UploadResult(bool success, string message) : base(success, message)
		{
		}
	}
}
