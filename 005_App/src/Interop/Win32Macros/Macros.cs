namespace Interop.Win32Macros
{
	/// <summary>
	/// The LOWORD / HIWORD macros of the Windows headers.
	/// </summary>
	public static class Macros
	{
		public static int LowWord(int value)
		{
			return value & 0xFFFF;
		}

		public static int HighWord(int value)
		{
			return (value >> 16) & 0xFFFF;
		}
	}
}
