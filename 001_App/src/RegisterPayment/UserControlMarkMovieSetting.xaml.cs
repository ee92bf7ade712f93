/*
 * Hosts the payment registration view and binds it to a newly created PaymentViewModel as its data
 * context.
 */
using System.ComponentModel.DataAnnotations;

namespace RegisterPayment
{
    using System.Windows;
    using System.Windows.Controls;
    using App.Payment;

    public partial class RegisterPaymentPage : UserControl
    {
        public RegisterPaymentPage()
        {
            InitializeComponent();
            DataContext = new PaymentViewModel();
        }
    }
}
