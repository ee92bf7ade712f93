using System;

namespace App.Caching
{
    /// <summary>
    /// One row of the user's machine list.
    /// </summary>
    public class CacheItem
    {
        public string Name { get; set; }

        public string Key { get; set; }

        public string MachineId { get; set; }

        public DateTime CreateTime { get; set; }

        public int Num { get; set; }

        public void SetName(string value) => Name = value;

        public void UpdateKey(string value) => Key = value;

        public string GetKey() => Key;

        public string GetMachineId() => MachineId;
    }
}
