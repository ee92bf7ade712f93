using System;
using System.Runtime.InteropServices;
using DisplayMetricsData;

namespace ComShell
{
    /// <summary>
    /// Slots are bound by declaration order. Adding, removing or reordering a method shifts every
    /// later call onto the wrong native function.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214E2-0000-0000-C000-000000000046")]
    interface IBrowserWindow
    {
        /// <summary>
        /// Methods without PreserveSig turn a failing HRESULT into a thrown exception instead of a
        /// return value.
        /// </summary>
        void GetWindowHandle(out nint p0);
        void SetModal(bool p0);
        void SetSite(nint p0, ref DisplayMetrics p1);
        void SetMenuItems(nint p0, nint p1, nint p2);
        void RemoveMenus(nint p0);
        void SetTitle(string p0);
        void SetToolbarVisible(bool p0);
        void SetHotkey(nint p0, short p1);
        /// <summary>
        /// These return the HRESULT directly, so a failure here never throws.
        /// </summary>
        [PreserveSig]
        int SetFocusItem(nint p0, uint p1);
        [PreserveSig]
        int GetStateStream(uint p0, ref nint p1);
        [PreserveSig]
        int QueryStatusItem(uint p0, ref nint p1);
        void ExecuteCommand(uint p0, uint p1, nint p2, nint p3, ref int p4);
        void ReleaseWindow(nint p0);
        [PreserveSig]
        int IsWindowEnabled(nint p0);
        [PreserveSig]
        int TranslateKeys(nint p0, int p1, uint p2);
    }
}
