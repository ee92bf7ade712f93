/*
 * Positions an overlay window against an owner described by a HostWindowModel request. It first
 * uses the request's owner window, or else the application's active window, and makes that window
 * the native owner. It then either covers the owner exactly or centres itself over it, and finally
 * applies a style looked up by the request's caption. WindowManager calls PositionOverOwner before
 * making the window visible.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Requests;

namespace OverlayWindows
{
    public partial class OverlayWindow : Window
    {
        public OverlayWindow()
        {
            InitializeComponent();
        }

        public void PositionOverOwner(HostWindowModel request)
        {
            if (request != null)
            {
                Window owner = request.GetOwnerWindow();
                if (owner == null)
                {
                    // This can still be null when no application window is active, and then the
                    // window falls back to centring on screen.
                    owner = Enumerable.FirstOrDefault(Enumerable.Where(Enumerable.OfType<Window>(Application.Current.Windows), item => item.IsActive));
                }
                if (owner != null)
                {
                    new WindowInteropHelper(this).Owner = new WindowInteropHelper(owner).Handle;
                }
                else
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                // The window covers the owner unless the request is closing and not visible; only
                // that combination takes the centring branch below.
                if (owner != null && (request.GetIsVisible() || !request.GetIsClosing()))
                {
                    this.Width = owner.Width;
                    this.Height = owner.Height;
                    Left = owner.Left;
                    Top = owner.Top;
                    backGrid.Visibility = Visibility.Visible;
                    if (!request.GetIsClosing() && !request.GetIsVisible())
                    {
                        // When neither flag is set, the backdrop is shown but almost fully
                        // transparent.
                        backGrid.Opacity = 0.01;
                    }
                }
                else if (owner != null)
                {
                    // Example: owner Left 100 and Width 800 with this Width 400 gives 100 + (800 -
                    // 400) / 2 = 300.
                    double left = owner.Left + (owner.Width - this.Width) / 2.0;
                    double top = owner.Top + (owner.Height - this.Height) / 2.0;
                    Left = left;
                    Top = top;
                }
                string styleKey = request.GetCaption();
                if (!string.IsNullOrEmpty(styleKey))
                {
                    // TryFindResource returns null for a missing key, and the as-cast gives null
                    // for a resource that is not a Style, so in either case the style is cleared.
                    base.Style = Application.Current.TryFindResource(styleKey) as Style;
                }
            }
        }
    }
}
