namespace cj8Ak4iL4FGfa2R8U9d {
	using ClipboardFiles;
	using Logging;

	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Keeps what Explorer hands over in IShellExtInit.Initialize: the selected paths, or the
	/// folder itself when the menu is opened on its background.
	/// </summary>
	public abstract class ReadOnlyContextMenuExtension : IShellExtInit {
		private List<string> _SelectedPaths = new List<string>();

		int IShellExtInit.Initialize(IntPtr a, IntPtr c, IntPtr i) {
			try {
				var k = new List<string>();
				if (c != IntPtr.Zero) {
					k = ((System.Runtime.InteropServices.ComTypes.IDataObject)Marshal.GetObjectForIUnknown(c)).GetDroppedFilePaths();
				} else if (a != IntPtr.Zero) {
					var l = new StringBuilder(260);
					if (SHGetPathFromIDList(a, l)) {
						k.Add(l.ToString());
					}
				}
				SetSelectedPaths(k);
				return 0;
			} catch (Exception ex) {
				LogUncaughtException("Initialize", ex);
				return -2147467259;
			}
		}

		public void SetSelectedPaths(IEnumerable<string> a) {
			_SelectedPaths = new List<string>(a);
		}

		public IEnumerable<string> GetSelectedPaths() {
			return _SelectedPaths;
		}

		protected IEnumerable<string> Keys() => GetSelectedPaths();

		protected void WriteLine(string a) {
			Logger.Write(GetType().Name + ": " + a);
		}

		protected void LogUncaughtException(string a, Exception c) {
			Logger.Error(GetType().Name + "." + a, c);
		}

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder path);
	}
}
