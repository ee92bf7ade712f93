/*
 * Holds the menu groups, the selected group and a colour name for a dialog, and raises a change
 * notification on every assignment to those three properties. The active group is kept apart
 * through plain get and set methods.
 */
using DialogViewModels;
using GroupItems;
using System.Collections.ObjectModel;

namespace MenuViewModels
{
    public class MenuGroupViewModel : DialogViewModel
    {
        private string _colorName;
        private ObservableCollection<MenuGroup> _menusGroup;
        private MenuGroup _selectGroup;
        public ObservableCollection<MenuGroup> MenusGroup
        {
            get => _menusGroup;
            set
            {
                _menusGroup = value;
                RaisePropertyChanged(() => MenusGroup);
            }
        }
        public MenuGroup SelectGroup
        {
            get => _selectGroup;
            set
            {
                _selectGroup = value;
                RaisePropertyChanged(() => SelectGroup);
            }
        }
        /// <summary>
        /// Changing the active group raises no notification, so bound views are not told of it.
        /// </summary>
        private MenuGroup _value;
        public MenuGroup GetActiveGroup() => _value;
        public void SetActiveGroup(MenuGroup value) => _value = value;
        public string ColorName
        {
            get => _colorName;
            set
            {
                _colorName = value;
                RaisePropertyChanged(() => ColorName);
            }
        }
    }
}
