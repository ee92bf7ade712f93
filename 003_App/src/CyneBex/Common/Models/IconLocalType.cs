namespace CyneBex.Common.Models
{
	/// <summary>Where the icons that the program makes for a folder are kept.</summary>
	public enum IconLocalType
	{
		Owner,
		Local,
		OriginalPath,
		Original,
		CustomDirectory,
		Hide
	}
}
