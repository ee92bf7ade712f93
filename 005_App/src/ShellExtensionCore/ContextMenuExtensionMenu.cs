namespace ShellExtensionCore {
	using System;

	/// <summary>
	/// The window and show state of the last InvokeCommand call.
	/// </summary>
	public class ContextMenuExtensionMenu {
		private IntPtr _Handle;

		private int _Priority;

		public IntPtr GetHandle() {
			return _Handle;
		}

		public void SetHandle(IntPtr a) {
			_Handle = a;
		}

		public int GetPriority() {
			return _Priority;
		}

		public void SetPriority(int a) {
			_Priority = a;
		}
	}
}
