using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SettingsPersistence;
using Newtonsoft.Json;

namespace OverlayIconLibrary
{
    /// <summary>
    /// Reads the overlay entries that Colors.exe keeps in the data folder (overlays.json).
    /// </summary>
    public static class IconRegistry
    {
        public static IconRecord ReadRecord(string path)
        {
            string file = Path.Combine(SettingsStore.DataFolder(), "overlays.json");
            if (!File.Exists(file))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<List<IconRecord>>(File.ReadAllText(file))?.FirstOrDefault(record => string.Equals(record.Path, path, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsCurrentIcon(string path, IconId itc) => ReadRecord(path)?.IconId == itc;
    }
}
