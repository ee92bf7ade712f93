/*
 * Gives a WPF window resize handles and a custom maximized size by hooking its native message
 * loop. Attach subscribes to SourceInitialized, and once the native handle exists the hook is
 * added. From then on WndProc answers WM_NCHITTEST with edge and corner codes while the window is
 * in normal state, and rewrites WM_GETMINMAXINFO from the nearest monitor's work area. The nested
 * types mirror the Win32 layouts that the two user32 imports exchange.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace WindowResizing
{
    public class WindowResizer
    {
        private System.Windows.Window window;

        /// <summary>
        /// Hit bands are measured inward from the window edges: each starts borderOffset units
        /// inside an edge and is cornerGrip deep for corner tests and edgeGrip deep for side tests.
        /// </summary>
        private int cornerGrip = 3, borderOffset = 10, edgeGrip = 4;

        [DllImport("user32")]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, WindowResizer.MonitorInfo info);

        [DllImport("user32")]
        internal static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

        private System.Windows.Point mousePoint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowResizer(System.Windows.Window window)
        {
            this.window = window;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Attach()
        {
            // With no window there is nothing to hook. The hook is only installed by the
            // SourceInitialized handler, so Attach has to run before that event fires.
            if (window == null)
                return;
            window.SourceInitialized += new System.EventHandler(OnSourceInitialized);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            // 0x0024 is WM_GETMINMAXINFO. Marking it handled makes the structure rewritten by
            // OnGetMinMaxInfo the answer the system uses.
            if (msg == 0x0024)
            {
                OnGetMinMaxInfo(hwnd, lParam);
                handled = true;
            }

            else if (msg == 0x0084)
            {
                // 0x0084 is WM_NCHITTEST. Resize regions are offered only in normal state, so a
                // maximized or minimized window falls through to IntPtr.Zero with handled left
                // false.
                if (window.WindowState == System.Windows.WindowState.Normal)
                {
                    // The low and high words of lParam hold the screen x and y. Casting through
                    // short keeps the sign, so positions on monitors left of or above the primary
                    // one come out negative.
                    mousePoint.X = (short)(lParam.ToInt64() & 0xFFFF);

                    mousePoint.Y = (short)((lParam.ToInt64() >> 16) & 0xFFFF);

                    // Corners are tested before edges because the edge bands span whole sides and
                    // overlap the corner squares. With Left = 100, the left corner band is 110 < X
                    // <= 113 and the left edge band is 110 < X <= 114, so a point at X = 112 near
                    // the top resolves to the corner.
                    if ((mousePoint.X > window.Left + borderOffset && mousePoint.X <= window.Left + borderOffset + cornerGrip) &&
                        (mousePoint.Y > window.Top + borderOffset && mousePoint.Y <= window.Top + borderOffset + cornerGrip))
                    {
                        handled = true;
                        // 13 is HTTOPLEFT. The next branches return HTBOTTOMLEFT (16), HTTOPRIGHT
                        // (14) and HTBOTTOMRIGHT (17).
                        return new IntPtr(13);
                    }

                    else if ((mousePoint.X > window.Left + borderOffset && mousePoint.X <= window.Left + borderOffset + cornerGrip) &&
                             (mousePoint.Y < window.Top + window.ActualHeight - borderOffset && mousePoint.Y >= window.Top + window.ActualHeight - borderOffset - cornerGrip))
                    {
                        handled = true;
                        return new IntPtr(16);
                    }

                    else if ((mousePoint.X < window.Left + window.ActualWidth - borderOffset && mousePoint.X >= window.Left + window.ActualWidth - borderOffset - cornerGrip) &&
                             (mousePoint.Y > window.Top + borderOffset && mousePoint.Y <= window.Top + borderOffset + cornerGrip))
                    {
                        handled = true;
                        return new IntPtr(14);
                    }

                    else if ((mousePoint.X < window.Left + window.ActualWidth - borderOffset && mousePoint.X >= window.Left + window.ActualWidth - borderOffset - cornerGrip) &&
                             (mousePoint.Y < window.Top + window.ActualHeight - borderOffset && mousePoint.Y >= window.Top + window.ActualHeight - borderOffset - cornerGrip))
                    {
                        handled = true;
                        return new IntPtr(17);
                    }

                    else if ((mousePoint.X > window.Left + borderOffset && mousePoint.X <= window.Left + borderOffset + edgeGrip) &&
                             (mousePoint.Y > window.Top + borderOffset && mousePoint.Y < window.Top + window.ActualHeight - borderOffset))
                    {
                        // Side tests use the edgeGrip depth and run between the two borderOffset
                        // lines of the other axis. 10, 11, 12 and 15 are HTLEFT, HTRIGHT, HTTOP
                        // and HTBOTTOM.
                        handled = true;
                        return new IntPtr(10);
                    }

                    else if ((mousePoint.X < window.Left + window.ActualWidth - borderOffset && mousePoint.X >= window.Left + window.ActualWidth - borderOffset - edgeGrip) &&
                             (mousePoint.Y > window.Top + borderOffset && mousePoint.Y < window.Top + window.ActualHeight - borderOffset))
                    {
                        handled = true;
                        return new IntPtr(11);
                    }

                    else if ((mousePoint.X > window.Left + borderOffset && mousePoint.X < window.Left + window.ActualWidth - borderOffset) &&
                             (mousePoint.Y > window.Top + borderOffset && mousePoint.Y <= window.Top + borderOffset + edgeGrip))
                    {
                        handled = true;
                        return new IntPtr(12);
                    }

                    else if ((mousePoint.X > window.Left + borderOffset && mousePoint.X < window.Left + window.ActualWidth - borderOffset) &&
                             (mousePoint.Y < window.Top + window.ActualHeight - borderOffset && mousePoint.Y >= window.Top + window.ActualHeight - borderOffset - edgeGrip))
                    {
                        handled = true;
                        return new IntPtr(15);
                    }
                }
            }

            // Also the result for WM_GETMINMAXINFO, whose output travels through the structure in
            // lParam. For unmatched hit tests, handled stays false and default processing decides.
            return IntPtr.Zero;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            // Copies the system-filled MINMAXINFO out of lParam. It is written back at the end
            // even when no monitor is found, leaving its values unchanged in that case.
            WindowResizer.MinMaxInfo minMaxInfo = (WindowResizer.MinMaxInfo)Marshal.PtrToStructure(lParam, typeof(WindowResizer.MinMaxInfo));
            int monitorDefaultToNearest = 2;
            // The flag value 2 asks for the nearest monitor when the window does not intersect
            // one.
            IntPtr monitor = MonitorFromWindow(hwnd, monitorDefaultToNearest);

            if (monitor != IntPtr.Zero)
            {
                WindowResizer.MonitorInfo monitorInfo = new WindowResizer.MonitorInfo();
                GetMonitorInfo(monitor, monitorInfo);

                WindowResizer.NativeRect workArea = monitorInfo.rcWork;
                WindowResizer.NativeRect monitorArea = monitorInfo.rcMonitor;

                // The position is the work area's offset inside the monitor minus 3, and the size
                // adds 6, so a maximized window overhangs each side by 3. A 1920 by 1040 work area
                // at the monitor origin gives position (-3, -3) and size 1926 by 1046.
                minMaxInfo.MaxPosition.X = Math.Abs(workArea.Left - monitorArea.Left) - 3;
                minMaxInfo.MaxPosition.Y = Math.Abs(workArea.Top - monitorArea.Top) - 3;
                minMaxInfo.MaxSize.X = Math.Abs((workArea.Right - workArea.Left)) + 6;
                minMaxInfo.MaxSize.Y = Math.Abs((workArea.Bottom - workArea.Top)) + 6;
                // The window's WPF minimums, truncated to int, become the smallest tracking size.
                // MaxTrackSize keeps the value the system supplied.
                minMaxInfo.MinTrackSize.X = (int)this.window.MinWidth;
                minMaxInfo.MinTrackSize.Y = (int)this.window.MinHeight;
            }

            Marshal.StructureToPtr(minMaxInfo, lParam, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSourceInitialized(object sender, System.EventArgs e)
        {
            // The native handle exists only from SourceInitialized on, which is why the hook is
            // added here rather than in Attach.
            System.Windows.Interop.HwndSource source = System.Windows.Interop.HwndSource.FromHwnd(new System.Windows.Interop.WindowInteropHelper(window).Handle);
            if (source != null)
                source.AddHook(new System.Windows.Interop.HwndSourceHook(WndProc));
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal class MonitorInfo
        {
            public int cbSize;
            public WindowResizer.NativeRect rcMonitor;
            public WindowResizer.NativeRect rcWork;
            public int dwFlags;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public MonitorInfo()
            {
                // GetMonitorInfo reads cbSize to recognize the structure, so it has to be set
                // before the call.
                this.cbSize = Marshal.SizeOf(typeof(WindowResizer.MonitorInfo));
            }
        }

        internal struct IntVector
        {
            public int X, Y;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public IntVector(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

        internal struct NativeRect
        {
            public int Left, Top, Right, Bottom;

            /// <summary>
            /// Width is an absolute difference and is never negative. Height is plain Bottom minus
            /// Top and is negative when Bottom lies above Top.
            /// </summary>
            public int Width
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return Math.Abs(Right - Left);
                }
            }

            public int Height
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return Bottom - Top;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public NativeRect(int left, int top, int right, int bottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public NativeRect(WindowResizer.NativeRect rect)
            {
                Left = rect.Left;
                Top = rect.Top;
                Right = rect.Right;
                Bottom = rect.Bottom;
            }

            public static readonly WindowResizer.NativeRect Empty;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsEmpty()
            {
                // A rectangle with no area counts as empty: Left = 5 and Right = 5 gives true, as
                // does any inverted rectangle.
                return Left >= Right || Top >= Bottom;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                // Empty is never assigned, so only the rectangle 0, 0, 0, 0 takes the short form.
                // Any other rectangle is built from table strings placed around its four
                // coordinates.
                if (this == Empty)
                    return (string)ResourceStrings.StringTable.dlkG5CVw4QA(42362).Clone();
                else
                    return (string)ResourceStrings.StringTable.dlkG5CVw4QA(42390).Clone() + Left.ToString() + (string)ResourceStrings.StringTable.dlkG5CVw4QA(42422).Clone() + Top.ToString() + (string)ResourceStrings.StringTable.dlkG5CVw4QA(42444).Clone() + Right.ToString() + (string)ResourceStrings.StringTable.dlkG5CVw4QA(42470).Clone() + Bottom.ToString() + (string)ResourceStrings.StringTable.dlkG5CVw4QA(42498).Clone();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool Equals(object obj)
            {
                if (!(obj is WindowResizer.NativeRect))
                    return false;
                return this == (WindowResizer.NativeRect)obj;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int GetHashCode()
            {
                // Equal rectangles always get equal hashes, but the sum also collides for
                // different ones: (1, 2, 3, 4) and (4, 3, 2, 1) both give 10.
                return Left.GetHashCode() + Top.GetHashCode() + Right.GetHashCode() + Bottom.GetHashCode();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static bool operator ==(WindowResizer.NativeRect a, WindowResizer.NativeRect b)
            {
                return a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static bool operator !=(WindowResizer.NativeRect a, WindowResizer.NativeRect b)
            {
                return !(a == b);
            }
        }

        /// <summary>
        /// The field order matches Win32 MINMAXINFO, because PtrToStructure and StructureToPtr copy
        /// the fields in sequence.
        /// </summary>
        internal struct MinMaxInfo
        {
            public WindowResizer.IntVector Reserved;
            public WindowResizer.IntVector MaxSize;
            public WindowResizer.IntVector MaxPosition;
            public WindowResizer.IntVector MinTrackSize;
            public WindowResizer.IntVector MaxTrackSize;
        }
    }
}
