/*
 * Dialog prefilled with a name; OK stores the text box value and sets DialogResult true, which
 * closes it. Cancel closes without storing, leaving GetIconName null.
 */
namespace Icons.Dialogs
{
    /// <summary>
    /// Interaction logic for IconNameWindow.xaml
    /// </summary>
    public partial class IconNameWindow
    {
        private string? iconName;
        public string? GetIconName() => iconName;
        private void SetIconName(string? name) => iconName = name;
        public IconNameWindow(string? name)
        {
            InitializeComponent();
            txtIconName.Text = name;
        }
        private void BtnOk_Click(object? sender, System.Windows.RoutedEventArgs e)
        {
            SetIconName(txtIconName.Text);
            DialogResult = true;
        }
        private void BtnCancel_Click(object? sender, System.Windows.RoutedEventArgs e) => Close();
    }
}
