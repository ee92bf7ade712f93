/*
 * Keeps a bindable list of drive items and rebuilds it whenever the click mode or the drive
 * records change. The constructor creates the click-mode monitor, fills the list once, then
 * subscribes to both change sources. Window messages reach the monitor only through ForwardHook.
 * Every refresh goes through LoadItems, which swaps in a new collection rather than editing the
 * old one, so bindings update through the Items setter.
 */
extern alias shell;
using shell::CyneBex.Common;
using shell::CyneBex.Common.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ItemListViewModels
{
    public class ItemListViewModel : ViewModelBase
    {
        private ClickModeMonitor clickModeMonitor;
        private string listBoxItemMouseOverBackground;
        private System.Collections.ObjectModel.ObservableCollection<DriveItem> items;
        private ICommand itemClickCmdWithParameter;

        public ItemListViewModel()
        {
            // The monitor must exist before ForwardHook can forward to it and before its handler
            // is registered below.
            clickModeMonitor = new ClickModeMonitor();
            LoadItems();
            clickModeMonitor.AddClickModeChangedHandler(OnClickModeChanged);
            DriveRecordStore.GetInstance().DriveRecordChange += OnDriveRecordChange;
        }

        public IntPtr ForwardHook(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return clickModeMonitor.HandleWindowMessage(hWnd, msg, wParam, lParam, ref handled);
        }

        private IEnumerable<DriveItem> ExceptByName(IEnumerable<DriveItem> a, IEnumerable<DriveItem> b)
        {
            // Items compare by Name only, and Except also drops repeats, so a = {C, D, C} and b =
            // {D} give {C}.
            return a.Except(b, KeyComparer<DriveItem>.Create<string>(p => p.Name));
        }

        private void OnClickModeChanged(object sender, ClickModeChangedEventArgs e)
        {
            // The reload is scheduled through DelayedAction with a delay of 200 instead of running
            // inside the handler.
            DelayedAction.Run(new Action(ReloadItems), 200);
        }

        public void LoadItems()
        {
            // Each call builds a fresh collection from DriveItemSource, so code holding the
            // previous Items instance no longer sees changes.
            this.Items = new System.Collections.ObjectModel.ObservableCollection<DriveItem>(DriveItemSource.GetItems());
        }

        public string ListBoxItemMouseOverBackgroud
        {
            get => listBoxItemMouseOverBackground;
            set => listBoxItemMouseOverBackground = value;
        }

        public System.Collections.ObjectModel.ObservableCollection<DriveItem> Items
        {
            get => items;
            set
            {
                items = value;
                RaisePropertyChanged(() => Items);
            }
        }
        public ICommand ItemClickCmdWithParameter
        {
            get => itemClickCmdWithParameter;
            set => itemClickCmdWithParameter = value;
        }

        private void OnDriveRecordChange(List<DriveRecord> a)
        {
            LoadItems();
        }

        private void ReloadItems()
        {
            LoadItems();
        }
    }
}
