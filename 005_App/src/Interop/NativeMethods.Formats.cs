using System.Runtime.InteropServices;

namespace Interop {
	internal partial class NativeMethods {
		/// <summary>
		/// The clipboard format id registered for a format name.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "RegisterClipboardFormat", CharSet = CharSet.Auto)]
			internal static extern uint ParseFormatName(string formatName);
	}
}
