/*
 * Code-behind for a payment view that builds its XAML content and binds it to a new
 * PaymentViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using App.Payment;

namespace App.Views.Payment {
    public partial class PaymentView : UserControl
    {
        public PaymentView()
        {
            InitializeComponent();
            this.DataContext = new PaymentViewModel();
        }
    }
}
