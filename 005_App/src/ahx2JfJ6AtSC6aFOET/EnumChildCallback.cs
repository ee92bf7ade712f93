using System;

namespace ahx2JfJ6AtSC6aFOET
{
    internal delegate bool EnumChildCallback(IntPtr window, IntPtr parameter);
}
