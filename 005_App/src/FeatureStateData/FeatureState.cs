using System;

namespace FeatureStateData
{
    /// <summary>
    /// Default bool marshalling as a struct field is a 4-byte Win32 BOOL.
    /// </summary>
    internal struct FeatureState
    {
        public bool IsEnabled;
        public int Index;
        public int Limit;
        public IntPtr Context;
        public IntPtr Tag;
    }
}
