using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using OverlayIconLibrary;

namespace OverlayIconItems
{
    /// <summary>
    /// An overlay icon of the overlay list and the overlay toolbar (toolbar.json): its name, the icon
    /// type its icon file and shell registration are kept under (the overlay applied to paths) and
    /// whether it is enabled. The picture is not saved with it.
    /// </summary>
    public class IconItem
    {
        private bool isSelected;

        public string Name { get; set; }

        public IconType2 IconType { get; set; }

        public bool IsEnable { get; set; }

        public ImageSource ImageSource { get; set; }

        public ImageSource Image => ImageSource;

        public bool ShouldSerializeImageSource() => false;

        public bool ShouldSerializeImage() => false;

        public string tuhNuAxaNun() => Name;

        public string GetContentName() => Name;

        public void SetName(string name) => Name = name;

        public IconType2 GetIconType() => IconType;

        public void SetIconType(IconType2 type) => IconType = type;

        public void SetIconSource(ImageSource source) => ImageSource = source;

        public void SetEnable(bool enable) => IsEnable = enable;

        public string GetModel() => Name;

        public bool IsSelected() => isSelected;

        /// <summary>
        /// Takes the picture again from the icon library after the icon of the item's type was
        /// written anew.
        /// </summary>
        public void ToggleImage()
        {
            System.Drawing.Icon icon = AppIcons.GetIcon((IconId)IconType);
            ImageSource = icon == null ? null : Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
