namespace CyneBex.Common
{
    /// <summary>
    /// A path with the colour or icon the program gave it.
    /// </summary>
    public interface IStyledRecord : IPathProvider
    {
        string GetColor();

        string GetIconPath();
    }
}
