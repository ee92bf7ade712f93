using System;
using System.Collections.Generic;

namespace CyneBex.Common.Managers
{
    /// <summary>
    /// The paths the program gave an overlay, newest first.
    /// </summary>
    public class OverlayStore : RecordStore<OverlayRecord>
    {
        private static readonly OverlayStore instance = new OverlayStore();

        private event Action<List<OverlayRecord>> overlayRecordChange;

        protected override string FileName => "overlays.json";

        public static OverlayStore GetInstance() => instance;

        public event Action<List<OverlayRecord>> OverlayRecordChange
        {
            add { overlayRecordChange += value; Watch(list => overlayRecordChange?.Invoke(list)); }
            remove { overlayRecordChange -= value; }
        }

        public static List<OverlayRecord> GetAllOverlays() => instance.Load();
    }
}
