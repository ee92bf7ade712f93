/*
 * Declares kernel32 entry points for loading modules, enumerating and reading their embedded
 * resources, resolving exports, and allocating from the process heap. A resource is read by
 * FindResource, then LoadResource, then LockResource for its address and SizeofResource for its
 * byte count, all with the same module handle. HeapAlloc blocks go back through HeapFree with the
 * same heap handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Native.Kernel;

public static partial class KernelNative
{
	/// <summary>
	/// CharSet.Unicode binds the wide-character exports and passes callback strings as UTF-16; type
	/// and name identifiers are nint so integer resource IDs work as well as string pointers.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "EnumResourceTypes", CharSet = CharSet.Unicode, SetLastError = true)]
	public static extern bool EnumResourceTypes(nint hModule, ResourceTypeCallback callback, nint param);

	[DllImport("kernel32.dll", EntryPoint = "EnumResourceNames", CharSet = CharSet.Unicode, SetLastError = true)]
	public static extern bool EnumResourceNames(nint hModule, nint type, ResourceNameCallback callback, nint param);

	[DllImport("kernel32", EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode, SetLastError = true)]
	public static extern nint LoadLibrary(string fileName);

	[DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx", SetLastError = true)]
	public static extern nint LoadLibraryEx(string fileName, nint hFile, Interop.Options.ViewOptions flags);

	/// <summary>
	/// With no CharSet given, procName marshals as ANSI, the form GetProcAddress takes.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
	public static extern nint GetProcAddress(nint hModule, string procName);

	/// <summary>
	/// Bound to RtlMoveMemory, which copies correctly when source and destination overlap.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
	public static extern void CopyMemory(nint destination, nint source, uint length);

	[DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
	public static extern bool FreeLibrary(nint hModule);

	[DllImport("kernel32.dll", EntryPoint = "FindResource", CharSet = CharSet.Unicode, SetLastError = true)]
	public static extern nint FindResource(nint hModule, nint name, nint type);

	[DllImport("kernel32.dll", EntryPoint = "LoadResource", SetLastError = true)]
	public static extern nint LoadResource(nint hModule, nint resourceInfo);

	[DllImport("kernel32.dll", EntryPoint = "LockResource", SetLastError = true)]
	public static extern nint LockResource(nint resourceData);

	[DllImport("kernel32.dll", EntryPoint = "GetProcessHeap", SetLastError = true)]
	public static extern nint GetProcessHeap();

	[DllImport("kernel32.dll", EntryPoint = "HeapAlloc")]
	public static extern nint HeapAlloc(nint heap, uint flags, nuint bytes);

	[DllImport("kernel32.dll", EntryPoint = "HeapFree", SetLastError = true)]
	public static extern bool HeapFree(nint heap, uint flags, nint memory);

	[DllImport("kernel32.dll", EntryPoint = "SizeofResource", SetLastError = true)]
	public static extern uint SizeofResource(nint hModule, nint resourceInfo);
}
