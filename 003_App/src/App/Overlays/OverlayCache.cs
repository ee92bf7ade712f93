/*
 * Supplies the toolbar overlay items, read from a JSON file in the app's data directory and
 * written back through Save. Each read calls FileSerializer.Load. When that returns null, the code
 * falls back to a single in-memory list held in a static field. Before the list is returned, each
 * item without an ImageSource gets one built from its Name. The static constructor sets the file
 * path before any member runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using OverlayItem = OverlayIconItems.IconItem;
namespace App.Overlays {
    public class OverlayCache {
        /// <summary>
        /// Fallback list, used only when loading returns null. It is created on first need and then
        /// reused, so items added to it last for the process but reach disk only through Save.
        /// </summary>
        static System.Collections.Generic.List<OverlayItem> _overlayItems;
        private static string PathOverlayToolbar;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.List<OverlayItem> EnsureOverlayItems() {
            if (_overlayItems == null) {
                _overlayItems = new System.Collections.Generic.List<OverlayItem>();
            }
            return _overlayItems;
        }
        /// <summary>
        /// Not cached: every access reloads through GetOverlayItems.
        /// </summary>
        public static System.Collections.Generic.List<OverlayItem> OverlayItems { [MethodImpl(MethodImplOptions.NoInlining)]get { return GetOverlayItems(); }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.List<OverlayItem> GetOverlayItems() {
            var projectDefines = MainSetting();
            if (projectDefines == null) {
                projectDefines = OverlayCache.EnsureOverlayItems();
            }
            // Only missing images are filled in, so items that already have an ImageSource keep
            // it.
            foreach(var define in projectDefines) {
                if (define.ImageSource == null) {
                    define.ImageSource = BrushFactory.CreateIcon(define.Name);
                }
            }
            return projectDefines;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.List<OverlayItem> MainSetting() {
            return SettingsPersistence.FileSerializer.Load<System.Collections.Generic.List<OverlayItem>>(PathOverlayToolbar, true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Save(IEnumerable<OverlayItem> projects) {
            // Writes to the same path that MainSetting reads, so the next GetOverlayItems call
            // sees what was saved.
            SettingsPersistence.FileSerializer.Save(projects, PathOverlayToolbar, true);
        }
        static OverlayCache() {
            // A static constructor runs before any static member is used, so PathOverlayToolbar is
            // set before Load or Save need it.
            PathOverlayToolbar = Path.Combine(AppPaths.DataDirectory, "toolbar.json");
        }
    }
}
