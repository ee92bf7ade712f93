using System;
using System.Runtime.InteropServices;

namespace PropertyKeyInterop
{
    /// <summary>
    /// PROPERTYKEY: a property set id and the property's number in it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PropertyKeyRef
    {
        public Guid FormatId;
        public uint PropertyId;
    }
}
