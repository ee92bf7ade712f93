using ViewModelSupport;
using ListModels;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;

namespace ItemList {
    /// <summary>
    /// Items, Name and IconVisibility raise change notifications; ItemDoubleClick does not, so set
    /// it before the view binds to it.
    /// </summary>
    public class ItemListViewModel : ViewModelBase {
        ObservableCollection<ListItem> items = new ObservableCollection<ListItem>();
        /// <summary>
        /// Replacing the whole collection notifies the view; adding or removing items relies on
        /// ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<ListItem> Items { get => items; set { items = value; RaisePropertyChanged(() => Items); } }

        ICommand itemDoubleClick;
        public ICommand ItemDoubleClick { get => itemDoubleClick; set => itemDoubleClick = value; }

        System.Windows.Visibility iconVisibility;
        /// <summary>
        /// Defaults to Visible, the zero value of Visibility.
        /// </summary>
        public System.Windows.Visibility IconVisibility { get => iconVisibility; set { iconVisibility = value; RaisePropertyChanged(() => IconVisibility); } }
    }
}

namespace ListModels {
    /// <summary>
    /// Only Name raises change notifications; set IconPath, Tag, Image and IsSelected before the
    /// item is shown.
    /// </summary>
    public class ListItem : ViewModelBase {
        string name, iconPath;
        object tag;
        ImageSource image;
        bool isSelected;
        public string IconPath { get => iconPath; set => iconPath = value; }
        public object Tag { get => tag; set => tag = value; }
        /// <summary>
        /// 缩略图
        /// </summary>
        public ImageSource Image { get => image; set => image = value; }
        public string Name { get => name; set { name = value; RaisePropertyChanged(() => Name); } }
        public bool IsSelected { get => isSelected; set => isSelected = value; }
    }
}
