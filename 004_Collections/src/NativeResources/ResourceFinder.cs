/*
 * Imports the Win32 FindResourceExW function, which finds a resource by module, type, Unicode name
 * and language. SetLastError lets callers read the failure code.
 */
using System;
using System.Runtime.InteropServices;
namespace NativeResources
{
    public class ResourceFinder
    {
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "FindResourceExW")]
        public static extern IntPtr FindResourceEx(IntPtr module, IntPtr type, [MarshalAs(UnmanagedType.LPWStr)] [In] string name, ushort language);
    }
}
