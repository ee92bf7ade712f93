/*
 * Backs the registration screen. It holds one PayViewModel created at construction, a pay command
 * that opens the payment window for it, and a register command that opens the registration dialog.
 */
using CyneBex.ViewModel;
using App.Text;
using PayWindows;
using WindowManagement;
using Registration;
using System.Windows;
using System.Windows.Input;

namespace App.Payment
{
    /// <summary>
    /// 注册界面的ViewModel
    /// </summary>
    public class PaymentViewModel : ViewModelBase
    {
        private ICommand _payCommand;
        private ICommand _registerCommand;
        private PayViewModel _payViewModel;
        /// <summary>
        /// 购买命令
        /// </summary>
        public ICommand PayCommand => _payCommand ?? (_payCommand = new RelayCommand(ShowPayWindow));

        /// <summary>
        /// 立即注册命令
        /// </summary>
        public ICommand RegisterCommand => _registerCommand ?? (_registerCommand = new ItemDoubleClickHandler((object obj) =>
             {
                 WindowManager.ShowDialog(new RegisterWindow());
             }));

        private void ShowPayWindow()
        {
            // A platform equal to its type's default means none was chosen. In that case the user
            // gets a warning and no window opens.
            if (PayViewModel.GetPayPlatform() == default)
            {
                Dialogs2.MessageBoxHelper.ShowMessage(StringExtensions.ResolveText(Localization2.UiStrings.selectPayPlatform), MessageEnums.MessageIcon.Warning);
            }
            else
            {
                // A host window model carries the caption, the visibility and the PayViewModel as
                // its target. The pay window is positioned relative to it and then shown modally.
                Requests.HostWindowModel newWnd = new Requests.HostWindowModel();
                newWnd.SetCaption(ResourceStrings.StringTable.GetString(28048));
                newWnd.SetIsVisible(true);
                newWnd.Target = PayViewModel;

                PayWindow win = new PayWindow();
                win.PositionRelativeTo(newWnd);
                WindowManager.ShowDialog(win);
            }
        }
        public PayViewModel PayViewModel { get => _payViewModel; set => _payViewModel = value; }

        public PaymentViewModel()
        {
            _payViewModel = new PayViewModel();
        }
    }
}
