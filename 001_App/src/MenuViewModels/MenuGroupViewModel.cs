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
            set => _menusGroup = value;
        }
        public MenuGroup SelectGroup
        {
            get => _selectGroup;
            set => _selectGroup = value;
        }
        /// <summary>
        /// The active group is held apart from SelectGroup and raises no change notice, so bindings
        /// never see it change.
        /// </summary>
        private MenuGroup _value;
        public MenuGroup GetActiveGroup() => _value;
        public void SetActiveGroup(MenuGroup value) => _value = value;
        public string ColorName
        {
            get => _colorName;
            set
            {
                // Only ColorName notifies; replacing MenusGroup or SelectGroup leaves bound views
                // showing the old value.
                _colorName = value;
                RaisePropertyChanged(() => ColorName);
            }
        }
    }
}
