using System;

namespace cuu26wUQIB45W3fEl0
{
    internal delegate IntPtr HookCallback(int code, IntPtr wParam, IntPtr lParam);
}
