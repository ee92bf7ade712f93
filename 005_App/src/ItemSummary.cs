/// <summary>
/// KF_CATEGORY: the kind of a known folder.
/// </summary>
public enum ItemSummary
{
    Virtual = 1,
    Fixed = 2,
    Common = 3,
    PerUser = 4,
}
