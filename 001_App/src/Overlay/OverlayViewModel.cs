/*
 * Holds state for an overlay dialog. The constructor fills OverlayItems from ResUtil's command-bar
 * item list. The double-click command and the main image are plain settable properties with no
 * change notification.
 */
using DebugSupport;
using DialogViewModels;
using OverlayIconItems;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace Overlay
{
    public class OverlayViewModel : DialogViewModel
    {
        public OverlayViewModel()
        {
            OverlayItems = ResUtil.GetRectCommandBarItems();
        }

        List<IconItem> overlayItems;
        ICommand itemDoubleClick;
        ImageSource mainImage;
        public List<IconItem> OverlayItems { get => overlayItems; set => overlayItems = value; }

        public ICommand ItemDoubleClick
        {
            get => itemDoubleClick;
            set => itemDoubleClick = value;
        }
        public ImageSource MainImage
        {
            get => mainImage;
            set { mainImage = value; }
        }

    }
}
