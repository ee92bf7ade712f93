/*
 * Gathers resource names into one static list shared by all instances. EnumResourceName is shaped
 * as a native enumeration callback: each call appends one name and returns true so enumeration
 * continues.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EUtTGjRXPgUskXudmtN;
using s0M9tARgDtiB0kLWbHo;
namespace NativeEnumeration
{
    internal class ResourceNameCollector : AlternateListFormat
    {
        private static List<string> resourceNames;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool EnumResourceName(IntPtr module, IntPtr type, IntPtr name, IntPtr param)
        {
            // Integer resource IDs are stored as the pointer's numeric text; other names are read
            // as UTF-16 strings.
            if (NativeStrings.IsIntResource(name))
            {
                resourceNames.Add(name.ToString());
            }
            else
            {
                resourceNames.Add(Marshal.PtrToStringUni(name));
            }
            return true;
        }
    }
}
