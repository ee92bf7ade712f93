using App.FieldMetadata;

namespace App.ComRegistration
{
	/// <summary>
	/// Handler lists under a class's ShellEx key that ComRegistrar scans for registered classes.
	/// </summary>
	public enum ComCategory
	{
		None,
		[ConfigField(true, "ContextMenuHandlers")]
		ContextMenu
	}
}
