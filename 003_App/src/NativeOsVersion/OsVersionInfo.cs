using System.Runtime.InteropServices;

namespace NativeOsVersion
{
	/// <summary>OSVERSIONINFOEX of GetVersionEx (set OSVersionInfoSize before the call).</summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct OsVersionInfo
	{
		public int OSVersionInfoSize;
		public int MajorVersion;
		public int MinorVersion;
		public int BuildNumber;
		public int PlatformId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		public string CSDVersion;
		public short ServicePackMajor;
		public short ServicePackMinor;
		public short SuiteMask;
		public byte ProductType;
		public byte Reserved;
	}
}
