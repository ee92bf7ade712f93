using System;

namespace ChildWindowEnumeration
{
    internal delegate bool EnumChildCallback(IntPtr window, IntPtr parameter);
}
