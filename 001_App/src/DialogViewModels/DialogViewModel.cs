/*
 * Base view model for dialogs. The constructor binds OkCommand and CancleCommand to virtual
 * handlers, which set Closed to true or false. Each assignment raises PropertyChanged, so whoever
 * watches Closed learns the outcome. Derived dialogs override the handlers to add work before or
 * instead of closing.
 */
using System.Windows.Controls;
using System.Windows.Input;
using ViewModelSupport;
using DialogViewModels;
using System.Runtime.CompilerServices;

namespace DialogViewModels
{
    /// <summary>
    ///  按钮公共类
    /// </summary>
    public class DialogViewModel : ViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogViewModel()
        {
            // The commands call the virtual methods, so overrides in derived classes run when the
            // commands fire.
            OkCommand = new RelayCommand(OnOkAction);
            CancleCommand = new RelayCommand(OnCancelAction);
        }
        /// <summary>
        /// Null means neither command has run yet; true and false record OK and Cancel.
        /// </summary>
        private bool? _Closed;

        /// <summary>
        /// 关闭时 会出现结果 
        /// 需要外部消费
        /// </summary>
        public bool? Closed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Closed; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Closed = value;
                // The event is raised on every assignment, even when the value is unchanged, so
                // pressing OK twice notifies twice.
                RaisePropertyChanged(nameof(Closed));

            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnOkAction()
        {
            Closed = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCancelAction()
        {
            Closed = false;
        }


        /// <summary>
        /// The setters are public, and assigning a new command here bypasses OnOkAction and its
        /// Closed update.
        /// </summary>
        public ICommand OkCommand { get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        public ICommand CancleCommand { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    }
}
