namespace App.Selection {
	/// <summary>
	/// Only the value 1 is defined. Any other value that arrives from native code still casts, but
	/// it matches no named member.
	/// </summary>
	public enum SelectionState {
		Selected = 1
	}
}
