using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CyneBex.Common
{
    /// <summary>
    /// The document templates: the files directly in the template folder.
    /// </summary>
    public static class ActionCatalog
    {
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
