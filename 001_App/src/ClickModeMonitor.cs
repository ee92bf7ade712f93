using System;

/// <summary>
/// Watches a window's messages for a change of the shell's click mode (single or double click to
/// open an item), which Windows announces to all top-level windows with WM_SETTINGCHANGE.
/// </summary>
public class ClickModeMonitor
{
    private const int WM_SETTINGCHANGE = 0x001A;

    private event EventHandler<ClickModeChangedEventArgs> clickModeChanged;

    public void AddClickModeChangedHandler(EventHandler<ClickModeChangedEventArgs> handler)
    {
        clickModeChanged += handler;
    }

    public IntPtr HandleWindowMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_SETTINGCHANGE)
        {
            clickModeChanged?.Invoke(this, new ClickModeChangedEventArgs());
        }
        return IntPtr.Zero;
    }
}

public class ClickModeChangedEventArgs : EventArgs
{
}
