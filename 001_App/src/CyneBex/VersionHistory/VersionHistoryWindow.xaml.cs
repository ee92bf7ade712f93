/*
 * Fills the version history window's timeline in the constructor with six entries, each pairing a
 * localized note with a release date and a version tag.
 */
using System.Windows;

using App.Text;
using Localization2;

namespace CyneBex.VersionHistory
{
    /// <summary>
    /// VersionHistoryWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VersionHistoryWindow : Window
    {
        public VersionHistoryWindow()
        {
            InitializeComponent();

            InitUpdateInfo();
        }

        private void InitUpdateInfo()
        {
            // Each note is looked up by resource key and passed through LangConvert; if the lookup
            // yields null, the Header stays null.
            var info1 = StringExtensions.ResolveText(UiStrings.Version101)?.LangConvert();
            var info2 = StringExtensions.ResolveText(UiStrings.Version102)?.LangConvert();
            var info3 = StringExtensions.ResolveText(UiStrings.Version103)?.LangConvert();
            var info4 = StringExtensions.ResolveText(UiStrings.Version105)?.LangConvert();
            var info5 = StringExtensions.ResolveText(UiStrings.Version106)?.LangConvert();
            var info6 = StringExtensions.ResolveText(UiStrings.Version107)?.LangConvert();


            var timeline1 = new VersionTimeline();
            timeline1.Header = info1;
            timeline1.Timestamp = "2025-3-4";
            timeline1.Tag = "1.0";

            var timeline2 = new VersionTimeline();
            timeline2.Header = info2;
            timeline2.Timestamp = "2025-3-7";
            timeline2.Tag = "1.1";

            var timeline3 = new VersionTimeline();
            timeline3.Header = info3;
            timeline3.Timestamp = "2025-3-14";
            timeline3.Tag = "1.1.1"; 
            // Only this entry and the newest one start expanded.
            timeline3.IsExpanded = true;

            var timeline4 = new VersionTimeline();
            timeline4.Header = info4;
            timeline4.Timestamp = "2025-3-18";
            timeline4.Tag = "1.1.2";

            var timeline5 = new VersionTimeline();
            timeline5.Header = info5;
            timeline5.Timestamp = "2025-3-18";
            timeline5.Tag = "1.1.3";

            var timeline6 = new VersionTimeline();
            timeline6.Header = info6;
            timeline6.Timestamp = "2025-3-31";
            // The newest entry carries a welcome message as its tag instead of a version number.
            timeline6.Tag = "Welcome to understand and use CyneBex";
            timeline6.IsExpanded = true;

            // Entries are listed newest first, and the timeline shows them in this order.
            var timelines = new System.Collections.ObjectModel.ObservableCollection<VersionTimeline>
            {
                timeline6,timeline5,timeline4,timeline3,timeline2,timeline1
            };
            versionTimeline.ItemsSource = timelines;
        }
    }
}
