namespace App.Selection {
	/// <summary>
	/// All items (0) or the selected ones (1). Any other value that arrives from native code still
	/// casts, but it matches no named member.
	/// </summary>
	public enum SelectionState {
		All = 0,
		Selected = 1
	}
}
