using CyneBex.Common.Managers;
using ImageOverlayDialogs;
using WindowManagement;
using OverlayPathRecords;
using StyledPathRecords;
using PathSelection;
using RecordViews;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OverlayRecords;

namespace StylePlugin {
    public class StyleChangePlugin : RecordListViewModel {
        public override void Init () {
            base.Init();
            var records = RecordService.GetRecords();
            // A null result leaves the existing RecordsData unchanged.
            if(records != null)
                RecordsData = new ObservableCollection<RecordItem> (records);
            ((RecordManager<ImageIdItem>)RecordService.GetManager()).OverlayRecordChange += OnOverlayRecordChange;
        }

        protected override string OnChangeStyleCommand() {
            var content = base.OnChangeStyleCommand();
            // Always shows the path picker, so its selection replaces content.
            ApplyStyle (content, true);
            return content;
        }

        public void ApplyStyle (string content, bool showSelectWindow = false) {
            ApplyStyleList (new List<string>() { content}, showSelectWindow);
        }

        public static void ApplyStyleList (List<string> content, bool showSelectWindow = false) {
            if (showSelectWindow) {
                var win = new PathSelectionWindow ();
                // A cancelled or unset dialog result stops here with no preview.
                if (WindowManager.ShowDialog (win).GetValueOrDefault (false) == false)
                    return;
                content = win.GetSelectedPaths ();
            }
            // Covers an empty or null selection from the picker as well as empty input.
            if (content == null || content.Count <= 0)
                return;
            WindowManager.ShowDialog (new OverlayPreviewWindow (content));
        }

        void OnOverlayRecordChange(List<ImageIdItem> e) {
            UpdateRecords (e);
        }
    }
}
