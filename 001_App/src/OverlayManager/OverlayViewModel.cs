/*
 * Backs an editor for overlay icon entries. The list is read from FileSetting when the view model
 * is built, and each add, edit or delete writes the whole list back through SaveItems before
 * changing shell registration. Edit and delete act on the first item whose IsSelected returns
 * true, and do nothing when none is selected. Calls to ContextMenuRegistrar happen only when an
 * item's enabled state needs to change, with StartupApp.CheckService giving the current state.
 * Each command property creates its RelayCommand on first read and returns that same command
 * afterwards.
 */
using App.Text;
using Dialogs2;
using OverlayIconItems;
using WindowManagement;
using Icons.Editing;
using Localization2;
using ShellIntegration;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace OverlayManager
{
    public class OverlayViewModel : ViewModelBase
    {
        ICommand m_EditCommand;
        ICommand m_AddCommand;
        ICommand m_DelCommand;
        ICommand m_ItemDoubleClick;

        public ObservableCollection<IconItem> OverlayItems { get; set; }
        public ICommand EditCommand { get { if (m_EditCommand == null) m_EditCommand = new RelayCommand(() => EditItem()); return m_EditCommand; } }
        public ICommand AddCommand { get { if (m_AddCommand == null) m_AddCommand = new RelayCommand(() => AddItem()); return m_AddCommand; } }
        public ICommand DelCommand { get { if (m_DelCommand == null) m_DelCommand = new RelayCommand(() => DeleteItem()); return m_DelCommand; } }
        public ICommand ItemDoubleClick { get { if (m_ItemDoubleClick == null) m_ItemDoubleClick = new RelayCommand(() => OnItemDoubleClick()); return m_ItemDoubleClick; } }

        public OverlayViewModel()
        {
            LoadSetting();
        }

        void LoadSetting()
        {
            OverlayItems = new ObservableCollection<IconItem>(FileSetting.ReadOverlayItem());
        }

        public void SaveItems()
        {
            FileSetting.SaveOverlayItem(OverlayItems);
        }

        public void AddItem()
        {
            // The check refuses only once more than 10 items are present, so a list of exactly 10
            // still passes; the number 10 is also formatted into the warning.
            if (OverlayItems.Count > 10)
            {
                MessageBoxHelper.ShowWarning(string.Format(StringExtensions.ResolveText(UiStrings.maxSettingCount), 10));
                return;
            }
            // The icon type is picked before the dialog opens, from the types that no existing
            // item uses, so the new entry gets its own slot.
            IconType2 iconType = SystemIcons.GetUnusedIconType(OverlayItems.Select(item => item.GetIconType()));
            IconEditWindow window = new IconEditWindow();
            if (WindowManager.ShowDialog(window) == true)
            {
                IconModels.IconItem item = window.GetCurrentIcon();
                IImageData iconHelper = IconsManager.GetIcon(item.IconPath, iconType);
                SystemIcons.SaveIcon(iconType, iconHelper.ToBitmapImage());
                IconItem content = new IconItem();
                content.SetIconType(iconType);
                content.SetIconSource(IconExtractor.GetImage(iconHelper));
                content.SetName(item.Name);
                OverlayItems.Add(content);
                SaveItems();
                // The list is saved first; registration follows only when the new item is enabled.
                if (item.IsEnable)
                {
                    ContextMenuRegistrar.SetOverlayIconAsync(true, iconType);
                }
            }
        }

        public void EditItem()
        {
            IconItem content = FindContent();
            if (content == null) return;
            // The enabled state is read from the service before the dialog opens, so the
            // comparison below can tell whether registration must change.
            bool isEnable = StartupApp.CheckService(content.GetIconType());
            IconEditWindow window = new IconEditWindow(content, isEnable);
            if (WindowManager.ShowDialog(window) == true)
            {
                IconModels.IconItem item = window.GetCurrentIcon();
                // An empty IconPath keeps the current image; only the name and the enabled flag
                // are updated.
                if (!string.IsNullOrEmpty(item.IconPath))
                {
                    IImageData iconHelper = IconsManager.GetIcon(item.IconPath, content.GetIconType());
                    SystemIcons.SaveIcon(content.GetIconType(), iconHelper.ToBitmapImage());
                    content.ToggleImage();
                }
                content.SetName(item.Name);
                content.SetEnable(item.IsEnable);
                SaveItems();
                if (isEnable != item.IsEnable)
                {
                    ContextMenuRegistrar.SetOverlayIconAsync(item.IsEnable, content.GetIconType());
                }
            }
        }

        public void DeleteItem()
        {
            IconItem content = FindContent();
            if (content == null) return;
            // Answering No aborts with nothing changed; the item name is wrapped in corner
            // brackets inside the localized question.
            if (MessageBoxHelper.ShowQuestion(string.Format(StringExtensions.ResolveText(UiStrings.askDeleteItem), '「' + content.GetContentName() + '」')) == MessageBoxResult.No)
                return;
            SystemIcons.DelIcon(content.GetIconType());
            OverlayItems.Remove(content);
            SaveItems();
            // Unregistration is requested only when the service reports this icon type as active.
            if (StartupApp.CheckService(content.GetIconType()))
            {
                ContextMenuRegistrar.SetOverlayIconAsync(false, content.GetIconType());
            }
        }

        public void OnItemDoubleClick()
        {
            EditItem();
        }

        IconItem FindContent()
        {
            // Returns null when nothing is selected, which makes EditItem and DeleteItem return
            // early.
            return OverlayItems.FirstOrDefault(item => item.IsSelected());
        }
    }
}
