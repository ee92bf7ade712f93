namespace ShellExtensionCore {
	/// <summary>
	/// Tag of a menu command, kept per command id by the extension.
	/// </summary>
	public class MenuItemTag {
	}
}
