using System;

namespace ServiceRecordData
{
    /// <summary>
    /// Pointer fields are raw native pointers; nothing here frees them.
    /// </summary>
    internal struct ServiceRecord
    {
        public int Status;
        public ServiceState Kind;
        public IntPtr Handle;
        public IntPtr Manager;
        public IntPtr Database;
        public string Name;
        public uint Tag;
        public IntPtr Start;
        public IntPtr Stop;
        public IntPtr Dependencies;
        public IntPtr Group;
        public IntPtr Account;
        public IntPtr Password;
    }
}
