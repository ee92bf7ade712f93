namespace CyneBex.Common
{
    /// <summary>
    /// A path the program has styled, with the key its listings sort by (newest first).
    /// </summary>
    public interface IPathProvider
    {
        string GetPath();

        long GetSortKey();
    }
}
