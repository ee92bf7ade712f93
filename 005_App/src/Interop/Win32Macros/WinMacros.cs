using System;

namespace Interop.Win32Macros
{
	/// <summary>
	/// The word macros for a message argument.
	/// </summary>
	public static class WinMacros
	{
		public static int GetLowWord(IntPtr value) => Macros.LowWord(unchecked((int)value.ToInt64()));

		public static int GetHighWord(IntPtr value) => Macros.HighWord(unchecked((int)value.ToInt64()));
	}
}
