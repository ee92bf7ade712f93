namespace FileRecords
{
    /// <summary>
    /// A record's image path and colour.
    /// </summary>
    public interface IPathSource
    {
        string GetImagePath();

        string GetColor();
    }
}
