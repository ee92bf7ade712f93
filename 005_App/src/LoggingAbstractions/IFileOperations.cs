namespace LoggingAbstractions
{
    /// <summary>
    /// This is a plain managed interface, not COM, so the order of its members has no native
    /// meaning.
    /// </summary>
    interface IFileOperations
    {
        void Error(string p0);
        void Delete(string p0);
        void Move(string p0);
    }
}
