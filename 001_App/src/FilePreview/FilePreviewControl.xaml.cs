/*
 * Shows either a single image preview or a selectable list of the icons inside a file, switching
 * between the two views according to the path it is given. A path arrives through the IconFile
 * dependency property or a direct ShowFile call. Before the control has loaded, the path is only
 * remembered and is replayed from the Loaded handler. ShowFile resolves the path to a file and
 * index, and NavigateTo then picks single mode for a .png path or list mode otherwise, filling the
 * list from an ImageFileDescriptor. Double-clicking a row or calling OpenSelected copies that
 * entry's icon into the current-icon field that callers read back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ImageFiles;
using ImageLoading;
using ImageModels;
using ImagePacks;
using ItemList;
using ListModels;
using WindowHosting;

namespace FilePreview
{
    /// <summary>
    /// FilePreviewControl.xaml 的交互逻辑
    /// </summary>
    public partial class FilePreviewControl : UserControl
    {
        public static readonly DependencyProperty IconFileProperty = DependencyProperty.Register("IconFile", typeof(string), typeof(FilePreviewControl), new PropertyMetadata(null, OnIconFileChanged));
        /// <summary>
        /// Stays false until the Loaded event fires; ShowFile checks it to decide whether to defer.
        /// </summary>
        private bool _loaded = false;
        /// <summary>
        /// Holds the path requested before load; only the most recent one is shown when Loaded
        /// fires.
        /// </summary>
        private string _iconFile;
        private ExtraFlags _previewMode;
        public Action<int> ItemActivated;
        private ItemListViewModel bDataContext;
        private Icon _currentIcon;
        private string _currentPath;
        /// <summary>
        /// List positions are used directly as indexes into this descriptor by the selection and
        /// activation code, so its entries must stay in the same order as the list items built from
        /// them.
        /// </summary>
        private ImageFileDescriptor _imageFileDescriptor = new ImageFileDescriptor();
        public FilePreviewControl()
        {
            InitializeComponent();
            this.Loaded += FilePreviewControl_Loaded;
            bDataContext = new ItemListViewModel();
            bDataContext.ItemDoubleClick = new ItemDoubleClickHandler(ItemDoubleClick);
            this.DataContext = bDataContext;
        }

        private void FilePreviewControl_Loaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
            if (!string.IsNullOrEmpty(_iconFile))
            {
                ShowFile(_iconFile);
            }
        }

        public string IconFile
        {
            get { return (string)GetValue(IconFileProperty); }
            set { SetValue(IconFileProperty, value); }
        }

        public static void OnIconFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                FilePreviewControl c = d as FilePreviewControl;
                c?.ShowFile(e.NewValue as string);
            }
        }

        public void ShowFile(string path)
        {
            if (!_loaded)
            {
                _iconFile = path;
                return;
            }
            // A null result means the path could not be resolved, so both views are hidden instead
            // of navigating.
            IconLocation? info = BitmapLoader.getImageInfo(path);
            if (info == null)
            {
                clearContent();
                return;
            }
            NavigateTo(info.Value.filePath, info.Value.index);
        }

        private void clearContent()
        {
           icoPreview.Visibility  = Visibility.Collapsed;
           currentListBox.Visibility = Visibility.Collapsed;
        }

        public ExtraFlags GetPreviewMode()
        {
            return _previewMode;
        }

        private void SetPreviewMode(ExtraFlags mode)
        {
            _previewMode = mode;
        }

        private void ItemDoubleClick(object obj)
        {
            int index = currentListBox.SelectedIndex;
            if (index != -1)
            {
                // The selected row index doubles as the descriptor index, which holds because
                // initIconList adds one item per entry in order.
                SetCurrentIcon(_imageFileDescriptor[index].getIcon());
                ItemActivated?.Invoke(index);
            }
        }

        public int OpenSelected()
        {
            int selIndex = currentListBox.SelectedIndex;
            if (selIndex != -1)
            {
                SetCurrentIcon(_imageFileDescriptor[selIndex].getIcon());
            }
            return selIndex;
        }

        public void SelectItem(int index)
        {
            // Selection is only applied in list mode; in single-image mode the call is ignored.
            if (GetPreviewMode() == ExtraFlags.IconList)
            {
                currentListBox.SelectedIndex = index;
            }
        }

        public Icon GetCurrentIcon()
        {
            return _currentIcon;
        }

        public void SetCurrentIcon(Icon icon)
        {
            _currentIcon = icon;
        }

        public string GetCurrentPath()
        {
            return _currentPath;
        }

        public void SetCurrentPath(string path)
        {
            _currentPath = path;
        }
        
        public bool IsPreviewEmpty()
        {
            if (GetPreviewMode() == ExtraFlags.None)
            {
                return icoPreview.Source == null;
            }
            else
            {
                // OpenSelected runs only when no current icon is set, and if a row is selected it
                // stores that row's icon, so asking whether the preview is empty can change what
                // GetCurrentIcon returns.
                return GetCurrentIcon() == null && OpenSelected() == -1;
            }
        }

        public void SetPreviewImage(ImageSource source)
        {
           icoPreview.Source = source;
        }

        public void NavigateTo(string path, int selectIndex = -1)
        {
            // The suffix test is case-sensitive, so "a.png" shows as a single image while "a.PNG"
            // goes to the list branch.
            bool isImageFile = path.EndsWith(".png");
            icoPreview.Visibility = isImageFile ? Visibility.Visible : Visibility.Collapsed;
            currentListBox.Visibility = isImageFile ? Visibility.Collapsed : Visibility.Visible;
            if (isImageFile)
            {
                clearPreview();
                SetPreviewMode(ExtraFlags.Single);
                // ExtractAssociatedIcon returns the icon the system associates with the file, and
                // that icon, converted to a bitmap, is what the preview shows.
                SetCurrentIcon(Icon.ExtractAssociatedIcon(path));
                Bitmap bmp = GetCurrentIcon().ToBitmap();
                this.icoPreview.Source = BitmapSourceFactory.BitmapToSource(bmp);
            }
            else
            {
                SetPreviewMode(ExtraFlags.IconList);
                // Navigating again to the file already parsed only moves the selection, skipping
                // the reparse.
                if(_imageFileDescriptor.getCurrentFilePath() == path)
                {
                    SelectItem(selectIndex);
                    return;
                }
                if(ImagePackLibUtils.isImagePackPath(path))
                {
                    path = ImagePackLibUtils.getImageFromImagePaths(path);
                }
                // The list is rebuilt and the selection applied inside the callback given to
                // WindowManager.RunAndWait, using the pack-translated path.
                WindowManager.RunAndWait(() =>
                {
                    initIconList(path);
                    SelectItem(selectIndex);
                });
            }
        }
        
        
        private void initIconList(string imagePath)
        {
            // Clearing first empties the bound list and resets the descriptor's current index to
            // -1 before the new file is parsed.
            clearIconList();
            SetCurrentPath(imagePath);
            List<ListItem> items = new List<ListItem>();
            _imageFileDescriptor.ParserImagePath(imagePath);
            int len = _imageFileDescriptor.Count;
            for (int i = 0; i < len; i++)
            {
                IImageData info = _imageFileDescriptor[i];
                ListItem item = new ListItem() {
                     Name = info.getName()
                };
                // The extractor's icon is preferred; the entry's own icon is used when the
                // extractor returns null.
                Icon icon =IconExtractor.getIconFromBitmap(info);
                if(icon!=null)
                {
                   item.Image = BitmapSourceFactory.getBitmapToImageSource(icon);
                }
                else
                {
                   item.Image = BitmapSourceFactory.getBitmapToImageSource(info.getIcon());
                }
                items.Add(item);
            }
            // With zero entries the collection stays as it was cleared above, so the list shows
            // empty.
            if (items.Count > 0)
            {
                this.bDataContext.Items = new ObservableCollection<ListItem>(items);
            }
        }

        private void clearPreview()
        {
           icoPreview.Source = null;
        }

        private void clearIconList()
        {
           bDataContext.Items.Clear();
           _imageFileDescriptor.setCurrentIndex(-1);
        }
    }
}
