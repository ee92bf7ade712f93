using System;

namespace HookDelegates
{
    internal delegate IntPtr HookCallback(int code, IntPtr wParam, IntPtr lParam);
}
