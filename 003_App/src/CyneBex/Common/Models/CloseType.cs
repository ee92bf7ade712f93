namespace CyneBex.Common.Models
{
	/// <summary>What closing the main window does.</summary>
	public enum CloseType
	{
		Hide,
		Exit
	}
}
