/*
 * Shows the theme choices as buttons. Each Button child of themContainer is tagged with the
 * ThemeItem at the same index in GetThemeList, and clicking one applies that theme through
 * ThemeService.ApplyTheme.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static ThemeManagement.ThemeService;

namespace ThemeSelector
{
    public partial class ThemeButtonsView : UserControl
    {
        List<ThemeItem> skins;

        public ThemeButtonsView()
        {
            InitializeComponent();
            SetThemes(GetThemeList());
            // Indexes follow all children, not just buttons, so the container must hold no more
            // children than the list's six items.
            for (int i = 0; i < themContainer.Children.Count; i++)
            {
                if (themContainer.Children[i] is Button button)
                {
                    button.Tag = GetThemes()[i];
                }
            }
        }

        private void skin_Click(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is Button button))
                return;

            ApplyTheme(button.Tag as ThemeItem);
        }

        public List<ThemeItem> GetThemes()
        {
            return skins;
        }

        public void SetThemes(List<ThemeItem> value)
        {
            skins = value;
        }
    }
}
