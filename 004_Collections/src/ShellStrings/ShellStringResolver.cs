/*
 * Expands a shell indirect string reference into its text through SHLoadIndirectString. The result
 * is written into a 1024-character buffer, and the method returns null when the call reports a
 * nonzero HRESULT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
namespace ShellStrings
{
    public class ShellStringResolver
    {
        [DllImport("shlwapi.dll", EntryPoint = "SHLoadIndirectString", CharSet = CharSet.Unicode)]
        private static extern int LoadIndirectString([MarshalAs(UnmanagedType.LPWStr)] [In] string source, [Out] StringBuilder buffer, int bufferSize, IntPtr reserved);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ResolveIndirectString(string resourceReference)
        {
            StringBuilder stringBuilder = new StringBuilder(1024);
            // Only a zero HRESULT (S_OK) counts as success, and output longer than the buffer
            // capacity cannot be returned.
            if (LoadIndirectString(resourceReference, stringBuilder, stringBuilder.Capacity, IntPtr.Zero) != 0)
            {
                return null;
            }
            return stringBuilder.ToString();
        }
    }
}
