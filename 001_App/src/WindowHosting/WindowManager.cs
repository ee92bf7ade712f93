/*
 * Shows and hides overlay windows in two ways. One reuses a single OverlayWindow on the UI thread
 * (PresentOverlay, its wrappers and HideOverlay). The other, RunAndWait, runs a window on its own
 * STA thread with its own dispatcher. RunAndWait records the active window's bounds, starts that
 * thread, blocks until the window has been shown, runs the caller's action and then closes the
 * window. Static fields carry state between calls: the captured bounds, the wait handle the thread
 * signals, and the thread-owned windows keyed by type name.
 */
using Geometry;
using OverlayWindows;
using Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using VisualHosting;

namespace WindowHosting
{

    public class WindowManager
    {
        private static OverlayWindow overlayWindow;
        private static AutoResetEvent windowShown;
        /// <summary>
        /// Stays null until RunAndWait finds an active window; it is never cleared afterwards, so
        /// later placements reuse the last bounds captured.
        /// </summary>
        private static WindowBounds activeBounds;
        /// <summary>
        /// Keyed by type name, so a later window of the same type overwrites the earlier entry;
        /// entries are never removed.
        /// </summary>
        private static Dictionary<string, Window> threadWindows;

        static WindowManager()
        {
            activeBounds = null;
            threadWindows = new Dictionary<string, Window>();
        }

        public static void ShowStyledOverlay(Window a = null)
        {
            HostWindowModel b = new HostWindowModel();
            b.SetIsVisible(true);
            b.SetOwnerWindow(a);
            b.SetCaption(ResourceStrings.StringTable.dlkG5CVw4QA(1834));
            PresentOverlay(b);
        }

        public static void PresentOverlay(HostWindowModel a)
        {
            EnsureOverlayWindow();
            overlayWindow.PositionOverOwner(a);
            overlayWindow.Visibility = Visibility.Visible;
        }

        public static void ShowOverlay(Window a = null)
        {
            HostWindowModel b = new HostWindowModel();
            b.SetIsVisible(true);
            b.SetOwnerWindow(a);
            PresentOverlay(b);
        }

        private static void EnsureOverlayWindow()
        {
            if (overlayWindow == null)
            {
                overlayWindow = new OverlayWindow();
            }
            // A window whose Visibility says Visible but that is not actually on screen is
            // replaced with a new instance instead of being reused.
            if (overlayWindow.Visibility == Visibility.Visible && !overlayWindow.IsVisible)
            {
                overlayWindow = new OverlayWindow();
            }
            // This is reset to Manual on every call, and PositionOverOwner switches it to
            // CenterScreen only when it finds no owner.
            overlayWindow.WindowStartupLocation = WindowStartupLocation.Manual;
        }

        public static void HideOverlay()
        {
            if (overlayWindow != null)
            {
                // Hide keeps the instance, so the next PresentOverlay call can show it again.
                overlayWindow.Hide();
            }
        }

        public static void RunAndWait(Action a)
        {
            try
            {
                // Invoke is synchronous, so the bounds are captured on the UI thread, where the
                // Windows collection lives, before the overlay thread starts.
                Application.Current.MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    Window active = Enumerable.FirstOrDefault(Enumerable.Where(Enumerable.OfType<Window>(Application.Current.Windows), item => item.IsActive));
                    if (active != null)
                    {
                        activeBounds = new WindowBounds();
                        activeBounds.X = active.Left;
                        activeBounds.Y = active.Top;
                        activeBounds.Width = active.Width;
                        activeBounds.Height = active.Height;
                    }
                }));
                // A fresh, unsignalled event is made for each call; the overlay thread sets it
                // after Show, and WaitOne blocks the caller until then.
                windowShown = new AutoResetEvent(initialState: false);
                StartOverlayThread();
                windowShown.WaitOne();
                if (a != null)
                {
                    // The action runs on the calling thread while the window is shown; the finally
                    // block closes the window even if the action throws.
                    a();
                }
            }
            finally
            {
                CloseOverlay();
            }
        }

        public static void StartOverlayThread()
        {
            ShowOnOwnThread<OverlayWindow>();
        }

        public static void CloseOverlay()
        {
            CloseOnOwnThread<OverlayWindow>();
        }

        private static void ShowOnOwnThread<TWindow>(Window a = null) where TWindow : Window, new()
        {
            string key = typeof(TWindow).Name;
            HostVisual hostVisual = new HostVisual();
            UIElement content = new VisualHostElement(hostVisual);
            // RenderSize is read before content has had any layout pass, so contentSize is 0 by 0
            // when it is passed to Arrange.
            Size contentSize = content.RenderSize;
            Thread thread = new Thread(() =>
            {
                // The VisualTarget is created on the new thread, which pairs the HostVisual made
                // above with content owned by this thread.
                new VisualTarget(hostVisual);
                TWindow window = new TWindow();
                try
                {
                    PlaceWindow(window);
                    window.Arrange(new Rect(default(Point), contentSize));
                    // The window is registered before Show and before the event is set, so
                    // CloseOnOwnThread can find it once the waiting caller resumes.
                    threadWindows[key] = window;
                    // Shutting down this thread's dispatcher when the window closes ends
                    // Dispatcher.Run and lets the thread exit.
                    window.Closed += (s, e) => window.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                    window.Show();
                    if (windowShown != null)
                    {
                        windowShown.Set();
                    }
                    Dispatcher.Run();
                }
                catch (Exception)
                {
                    window.Close();
                }
            });
            // WPF windows need an STA thread, and a background thread does not keep the process
            // alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private static void PlaceWindow<TWindow>(TWindow window) where TWindow : Window, new()
        {
            if (activeBounds != null)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // Example: bounds X 0 and Width 1200 with a window Width of 400 gives Left = 0 +
                // (1200 - 400) / 2 = 400.
                window.Left = activeBounds.X + (activeBounds.Width - window.Width) / 2.0;
                window.Top = activeBounds.Y + (activeBounds.Height - window.Height) / 2.0;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            window.Topmost = true;
        }

        private static void CloseOnOwnThread<TWindow>()
        {
            string key = typeof(TWindow).Name;
            if (Enumerable.Contains(threadWindows.Keys, key))
            {
                // The close is sent to the window's own dispatcher because the window can only be
                // touched from the thread that created it.
                threadWindows[key].Dispatcher.BeginInvoke(new Action(() => threadWindows[key].Close()), Array.Empty<object>());
            }
        }
    }
}
