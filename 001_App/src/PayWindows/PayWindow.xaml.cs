/*
 * Positions a payment window against an owner described by a HostWindowModel request. It follows
 * the same steps as OverlayWindow.PositionOverOwner: find the owner, cover it or centre over it,
 * then apply a style keyed by the caption. It then binds the request's Target as the data context
 * and fills the payImageUrl image from it. The close button simply closes the window.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using CyneBex.ViewModel;
using Requests;

namespace PayWindows
{
    public partial class PayWindow : Window
    {
        public PayWindow()
        {
            InitializeComponent();
        }

        public void PositionRelativeTo(HostWindowModel request)
        {
            if (request != null)
            {
                Window owner = request.GetOwnerWindow();
                if (owner == null)
                {
                    owner = Enumerable.FirstOrDefault(Enumerable.Where(Enumerable.OfType<Window>(Application.Current.Windows), item => item.IsActive));
                }
                if (owner != null)
                {
                    // Setting the native owner handle keeps this window above its owner and makes
                    // it minimize along with it.
                    new WindowInteropHelper(this).Owner = new WindowInteropHelper(owner).Handle;
                }
                else
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                // The window covers the owner for every request except one that is closing and not
                // visible.
                if (owner != null && (request.GetIsVisible() || !request.GetIsClosing()))
                {
                    this.Width = owner.Width;
                    this.Height = owner.Height;
                    Left = owner.Left;
                    Top = owner.Top;
                    backGrid.Visibility = Visibility.Visible;
                    if (!request.GetIsClosing() && !request.GetIsVisible())
                    {
                        backGrid.Opacity = 0.01;
                    }
                }
                else if (owner != null)
                {
                    // Example: owner Top 50 and Height 600 with this Height 300 gives 50 + (600 -
                    // 300) / 2 = 200.
                    double left = owner.Left + (owner.Width - this.Width) / 2.0;
                    double top = owner.Top + (owner.Height - this.Height) / 2.0;
                    Left = left;
                    Top = top;
                }
                string styleKey = request.GetCaption();
                if (!string.IsNullOrEmpty(styleKey))
                {
                    // If the key is not found, or the resource is not a Style, Style is set to
                    // null.
                    base.Style = Application.Current.TryFindResource(styleKey) as Style;
                }
                if (request.Target != null)
                {
                    // Target is used as a PayViewModel both for data binding and as the source of
                    // the image.
                    PayViewModel payViewModel = request.Target as PayViewModel;
                    base.DataContext = payViewModel;
                    // The value returned by mRsbbQsjHt is cast directly to ImageSource, so at
                    // runtime it must be an ImageSource or the cast throws.
                    payImageUrl.Source = (ImageSource)payViewModel.mRsbbQsjHt();
                }
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
