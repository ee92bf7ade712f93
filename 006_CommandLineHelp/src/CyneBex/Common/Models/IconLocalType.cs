namespace CyneBex.Common.Models
{
    /// <summary>
    /// Where generated icons are kept: beside the item or in a hidden
    /// folder.
    /// </summary>
    public enum IconLocalType
    {
        OriginalPath,
        Hide,
    }
}
