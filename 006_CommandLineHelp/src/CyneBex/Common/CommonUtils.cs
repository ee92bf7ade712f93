using System.Collections.Generic;
using OverlayScopes;
using CyneBex.Common.Models;
using ShellEntries;

namespace CyneBex.Common
{
    /// <summary>
    /// The overlay store: which overlay scope each path shows.
    /// </summary>
    public class CommonUtils
    {
        private static readonly EntryStore<StyleModel> store = new EntryStore<StyleModel>("overlays.json");

        public static StyleModel BuildWithModeAndValue(string path, ScopeKind mode)
        {
            return new StyleModel { Path = path, Mode = mode };
        }

        public static void CustomizeIconForPaths(List<StyleModel> styleModels) => store.AddEntries(styleModels);

        public static void ResetIconForPaths(List<string> paths) => store.RemoveEntries(paths);
    }
}
