using System.Collections.Generic;
using CyneBex.Common.Managers;
using OverlayPathRecords;

namespace OverlayRecords
{
    /// <summary>
    /// The overlay records (overlays.json).
    /// </summary>
    public static class RecordService
    {
        public static RecordManager<ImageIdItem> Instance { get; } = new RecordManager<ImageIdItem>("overlays.json");

        public static object GetManager() => Instance;

        public static List<ImageIdItem> GetRecords() => Instance.GetRecords();
    }
}
