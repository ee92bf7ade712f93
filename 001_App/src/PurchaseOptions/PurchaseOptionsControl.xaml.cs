/*
 * Hosts the purchase options markup; the code only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace PurchaseOptions
{
    /// <summary>
    /// PurchaseOptionsControl.xaml 的交互逻辑
    /// </summary>
    public partial class PurchaseOptionsControl : UserControl
    {
        public PurchaseOptionsControl()
        {
            InitializeComponent();
        }
    }
}
