namespace ServiceRecordData
{
    /// <summary>
    /// The SERVICE_* state of a Windows service.
    /// </summary>
    internal enum ServiceState
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
    }
}
