namespace cj8Ak4iL4FGfa2R8U9d {
	/// <summary>
	/// Tag of a menu command, kept per command id by the extension.
	/// </summary>
	public class MenuItemTag {
	}
}
