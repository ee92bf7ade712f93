using System.Windows;

namespace CodeInputUI
{
    /// <summary>
    /// Asks for the code that registration needs where the service requires one.
    /// </summary>
    public partial class CodeInputWindow : Window
    {
        public CodeInputWindow()
        {
            InitializeComponent();
        }

        public string Code => txtCode.Text;

        private void BtnOk_Click(object sender, RoutedEventArgs e) => DialogResult = true;
    }
}
