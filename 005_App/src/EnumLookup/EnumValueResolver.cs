/*
 * Maps a string key to a ShellFolderKind member by matching it against each member's
 * FieldLabelAttribute label. The lookup is deferred through Lazy and runs once, using whatever key
 * is set when the value is first requested.
 */
namespace EnumLookup {
	using App.FieldLabels;
	using EnumAttributes;
	using ShellFolderKinds;

	using System;

	public class EnumValueResolver {
		private readonly Lazy<ShellFolderKind> _FolderKind;

		private string _Key;

		public EnumValueResolver(string a) {
			SetKey(a);
			// The key is set before the Lazy is built, and resolution waits until Value is first
			// read, so a SetKey call before that read changes the result.
			_FolderKind = new Lazy<ShellFolderKind>(ResolveFolderKind);
		}

		/// <summary>
		/// Builds a label-to-member map over all enum values and looks up the current key; members
		/// without the attribute cannot match, and if two members share a label the later one in
		/// GetValues order wins.
		/// </summary>
		private ShellFolderKind ResolveFolderKind() {
			var x1 = new System.Collections.Generic.Dictionary<string, ShellFolderKind>();

			foreach (ShellFolderKind x2 in
					 Enum.GetValues(typeof(ShellFolderKind))) {
				var x3 = AttributeHelper.GetEnumAttribute<FieldLabelAttribute>(x2);
				if (x3 != null)
					x1[x3.GetLabel()] = x2;
			}

			var x0 = ShellFolderKind.None;
			// On a miss, TryGetValue writes default(ShellFolderKind), the enum's zero value, into
			// x0; a null key makes TryGetValue throw.
			x1.TryGetValue(GetKey(), out x0);

			return x0;
		}

		public string GetKey() {
			return _Key;
		}

		public void SetKey(string a) {
			_Key = a;
		}
	}
}
