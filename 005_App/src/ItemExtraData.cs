/// <summary>
/// FOLDERVIEWMODE: how a folder view lays out its items.
/// </summary>
public enum ItemExtraData
{
    Auto = -1,
    First = 1,
    Icon = 1,
    SmallIcon = 2,
    List = 3,
    Details = 4,
    Thumbnail = 5,
    Tile = 6,
    Thumbstrip = 7,
}
