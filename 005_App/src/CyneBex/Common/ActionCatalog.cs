using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CyneBex.Common
{
    /// <summary>
    /// The document templates (the files directly in the template folder) and the saved overlay
    /// types.
    /// </summary>
    public static class ActionCatalog
    {
        private static string OverlayFile => Path.Combine(AppPaths.DataDirectory, "IconOverlays.json");

        public static List<IconOverlayEntry> GetIconOverlayIcons()
        {
            return (File.Exists(OverlayFile) ? ObjectStore.Load<List<IconOverlayEntry>>(OverlayFile, true) : null) ?? new List<IconOverlayEntry>();
        }

        public static void SaveIconOverlayIcons(List<IconOverlayEntry> entries)
        {
            ObjectStore.Save(entries, OverlayFile, true);
        }

        public static List<ActionEntry> GetActions()
        {
            var folder = ItemFactory.GetFolderPath();
            if (!Directory.Exists(folder))
            {
                return new List<ActionEntry>();
            }
            return Directory.GetFiles(folder).OrderBy(f => f).Select(f =>
            {
                var entry = new ActionEntry();
                entry.SetName(Path.GetFileNameWithoutExtension(f));
                entry.SetKind(ActionKind.Template);
                return entry;
            }).ToList();
        }
    }
}
