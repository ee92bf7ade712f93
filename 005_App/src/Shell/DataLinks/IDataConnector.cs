using System;

namespace Shell.DataLinks
{
    /// <summary>
    /// What a device session answers: connecting to two endpoints, disconnecting, and submitting
    /// a block of data between two ids.
    /// </summary>
    internal interface IDataConnector
    {
        int Connect(IntPtr first, IntPtr second);

        int Disconnect(uint flags);

        int Submit(IntPtr handle, uint flags, ulong position, uint size, ref Guid firstId, IntPtr firstData, ref Guid secondId, IntPtr secondData);
    }
}
