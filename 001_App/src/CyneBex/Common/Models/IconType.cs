namespace CyneBex.Common.Models
{
    /// <summary>
    /// What an icon window edits or a menu entry shows. A menu entry's icon is either a file
    /// (Image, also spelled Icon, Custom, File, image, SvgIcon) or a colour (Color, also spelled
    /// ico, EmbedIcon).
    /// </summary>
    public enum IconType
    {
        Default,
        Color,
        Image,
        Folder,
        Drive,
        DELETE_FROM_LIBRARY,
        DELETE_FROM_PINNED,
        Icon = Image,
        Custom = Image,
        File = Image,
        image = Image,
        SvgIcon = Image,
        ico = Color,
        EmbedIcon = Color
    }

    /// <summary>
    /// The kinds of target a style group is offered for.
    /// </summary>
    [System.Flags]
    public enum FlagSet
    {
        NONE = 0,
        Folder = 1,
        File = 2,
        Drive = 4,
        All = Folder | File | Drive
    }

    /// <summary>
    /// Editing state of the style list; 未编辑 (not editing) is 0.
    /// </summary>
    public enum EditMode
    {
        未编辑,
        编辑中,
        编辑完成
    }

    /// <summary>
    /// How the style editor window opens.
    /// </summary>
    public enum ReadOptions
    {
        None,
        Add,
        Edit,
        Choose
    }
}
