namespace ImageModels
{
    /// <summary>
    /// How the icon preview shows a file: nothing yet, one picture (Single), or the list of icons the
    /// file holds (IconList, also Normal, Icon and ByIndex: one is picked by its index).
    /// </summary>
    public enum ExtraFlags
    {
        None,
        Single,
        IconList,
        Normal = IconList,
        Icon = IconList,
        ByIndex = IconList
    }
}
