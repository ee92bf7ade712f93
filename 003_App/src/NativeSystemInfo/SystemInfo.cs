using System;
using System.Runtime.InteropServices;

namespace NativeSystemInfo
{
	/// <summary>SYSTEM_INFO of GetSystemInfo / GetNativeSystemInfo.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SystemInfo
	{
		public ushort ProcessorArchitecture;
		public ushort Reserved;
		public uint PageSize;
		public IntPtr MinimumApplicationAddress;
		public IntPtr MaximumApplicationAddress;
		public UIntPtr ActiveProcessorMask;
		public uint NumberOfProcessors;
		public uint ProcessorType;
		public uint AllocationGranularity;
		public ushort ProcessorLevel;
		public ushort ProcessorRevision;
	}
}
