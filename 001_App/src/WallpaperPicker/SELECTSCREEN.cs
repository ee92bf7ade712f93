/*
 * Shows one radio button per connected display, laid out as a scaled-down copy of the desktop, and
 * lets the user pick a screen before confirming or cancelling. BuildScreens reads the screen list
 * and turns the bounds into a centred layout on the canvas. It gives each button a WallpaperItem
 * holding the screen's size, its index and any preview image found through the sync request. A
 * SelectionState per button keeps that button's index and matched wallpaper for the lookups and
 * the Checked handler. The whole canvas is rebuilt whenever the display notifier reports a change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using CyneBex.Common.Models;
using ViewModelSupport;
using DisplayDeviceModels;
using WallpaperCacheFiles;
using ScreenWallpaperData;
using Layout;
using LayoutDemo;
using VideoPreview;
using WallpaperModels2;
using WallpaperSync;
using WallpaperViews;
using DisplayChangeTracking;


namespace WallpaperPicker
{
    /// <summary>
    /// INTERACTION LOGIC FOR SELECTSCREEN.XAML.
    /// </summary>
    public partial class WallpaperPickerWindow : Window
    {
        /// <summary>
        /// Supplies the selected wallpapers per screen, the downloadable wallpaper data and the
        /// screen index to pre-check; it is read on every rebuild.
        /// </summary>
        private WallpaperSyncRequest request;

        /// <summary>
        /// One instance per button; its methods serve as the FirstOrDefault predicates and the
        /// Checked handler, each tied to that button's own index and wallpaper.
        /// </summary>
        private sealed class SelectionState
        {
            public int index;

            public IPlaybackControl wallpaperInfo;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesIndex(IPlaybackControl control)
            {
                return control.GetScreenNumber() == index;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesWallpaper(DownloadableWallpaper wallpaper)
            {
                return wallpaper.Id == wallpaperInfo.GetSelectedWallpaperId();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnSelected(object sender, RoutedEventArgs e)
            {
                // Checking a button writes its screen index to VideoPreviewPage.Volume.
                VideoPreviewPage.Volume = index;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WallpaperPickerWindow(WallpaperSyncRequest syncRequest)
        {
            InitializeComponent();
            // Stored after InitializeComponent, which creates the container, and before
            // BuildScreens, which reads it.
            request = syncRequest;
            BuildScreens();
            // Both notifications run the same rebuild.
            DisplayChangeNotifier.SubscribeScreenCountChanged(OnScreenCountChanged);
            DisplayChangeNotifier.AddDisplayChanged(OnScreenCountChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScreenCountChanged(object sender, ScreenCountEventArgs e)
        {
            BuildScreens();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildScreens()
        {
            // Rebuilds from scratch, so earlier buttons and their handlers are dropped on every
            // display change.
            container.Children.Clear();
            List<ScreenDevice> screens = DisplayChangeNotifier.GetScreens();
            double width = container.ActualWidth;
            // Before the window is laid out the actual size is 0, so fixed defaults of 590 by 290
            // are used for centring.
            if (width == 0.0)
            {
                width = 590.0;
            }

            double height = container.ActualHeight;
            if (height == 0.0)
            {
                height = 290.0;
            }

            System.Windows.Rect area = new System.Windows.Rect
            {
                X = 0.0,
                Y = 0.0,
                Height = 280.0,
                Width = 500.0
            };
            List<System.Windows.Rect> screenRects = new List<System.Windows.Rect>();
            foreach (ScreenDevice item in screens)
            {
                screenRects.Add(RectangleLayoutHelper.ToWpfRect(item.GetBounds()));
            }

            LayoutResult layout = RectangleLayoutHelper.BuildLayout(area, screenRects);
            Style style = FindResource("RadioButton") as Style;
            double scale = layout.GetScale();
            // Centres the scaled layout: with width 590, layout width 1000 and scale 0.5, the
            // offset is (590 - 500) / 2 = 45.
            double offsetX = (width - layout.GetBounds().Width * scale) / 2.0;
            double offsetY = (height - layout.GetBounds().Height * scale) / 2.0;
            List<System.Windows.Rect> rects = layout.GetLayoutRects();
            for (int i = 0; i < rects.Count; i++)
            {
                SelectionState state = new SelectionState();
                System.Windows.Rect bounds = rects[i];
                RadioButton radioButton = new RadioButton
                {
                    Height = bounds.Height,
                    Width = bounds.Width,
                    Style = style
                };
                container.Children.Add(radioButton);
                radioButton.SetValue(Canvas.LeftProperty, bounds.X + offsetX);
                radioButton.SetValue(Canvas.TopProperty, bounds.Y + offsetY);
                // screens[i] is paired with rects[i], which relies on BuildLayout returning one
                // rectangle per screen in input order.
                ScreenDevice screen = screens[i];
                string size = screen.GetBounds().Width + "*" + screen.GetBounds().Height;
                state.index = 0;
                if (!string.IsNullOrEmpty(screen.GetDeviceName()))
                {
                    // Strips "Screen" and parses the rest, so a name of Screen3 gives 3; a failed
                    // parse leaves 0.
                    int.TryParse(screen.GetDeviceName().Replace("Screen", ""), out state.index);
                }

                if (state.index == 0)
                {
                    // A missing or unparsable name falls back to the 1-based position, so the
                    // third screen gets 3.
                    state.index = i + 1;
                }

                string wallpaperImage = null;
                // Both lookups tolerate a null list and leave the image null when nothing matches.
                state.wallpaperInfo = request.SelectedInfo?.FirstOrDefault(state.MatchesIndex);
                if (state.wallpaperInfo != null)
                {
                    DownloadableWallpaper wallpaper = request.Data?.FirstOrDefault(state.MatchesWallpaper);
                    if (wallpaper != null)
                    {
                        wallpaperImage = wallpaper.PreImagePath + "\\" + Constants.ImageFile;
                        // Prefers the cached image file in the preview folder and falls back to
                        // PreImage when that file is absent.
                        if (!File.Exists(wallpaperImage))
                        {
                            wallpaperImage = wallpaper.PreImage;
                        }
                    }
                }

                WallpaperItem wallpaperItem = new WallpaperItem
                {
                    Size = size,
                    WallpaperImage = wallpaperImage,
                    ScreenIndex = state.index.ToString()
                };
                radioButton.DataContext = wallpaperItem;
                // The handler is attached before IsChecked is set, so pre-checking the requested
                // screen also runs OnSelected. All buttons share the canvas as their parent, so
                // WPF keeps only one of them checked.
                radioButton.Checked += state.OnSelected;
                if (state.index == request.ScreenIndex)
                {
                    radioButton.IsChecked = true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OK(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult makes ShowDialog return true; Cancel closes without setting it,
            // so ShowDialog returns false.
            DialogResult = true;
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

namespace WallpaperModels2
{
    /// <summary>
    /// Bound as the DataContext of each screen button; its values are set once, when BuildScreens
    /// creates the button.
    /// </summary>
    public class WallpaperItem : ViewModelBase
    {
        private string screenIndex;

        public string ScreenIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return screenIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                screenIndex = value;
            }
        }

        private string size;

        public string Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return size;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                size = value;
            }
        }

        private bool selected;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetSelected()
        {
            return selected;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSelected(bool value)
        {
            selected = value;
        }

        private string wallpaperImage;

        public string WallpaperImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return wallpaperImage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                wallpaperImage = value;
            }
        }
    }
}
