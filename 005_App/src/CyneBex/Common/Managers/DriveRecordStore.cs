using System;
using System.Collections.Generic;

namespace CyneBex.Common.Managers
{
    /// <summary>
    /// The drives the program gave an icon or a colour.
    /// </summary>
    public class DriveRecordStore : RecordStore<DriveRecord>
    {
        private static readonly DriveRecordStore instance = new DriveRecordStore();

        private event Action<List<DriveRecord>> driveRecordChange;

        protected override string FileName => "drives.json";

        public static DriveRecordStore GetInstance() => instance;

        public event Action<List<DriveRecord>> DriveRecordChange
        {
            add { driveRecordChange += value; Watch(list => driveRecordChange?.Invoke(list)); }
            remove { driveRecordChange -= value; }
        }

        public static List<DriveRecord> GetDriveRecords() => instance.Load();
    }
}
