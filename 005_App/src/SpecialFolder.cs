using EnumDescriptions;

/// <summary>
/// The numeric values may be stored or passed on, so keep them fixed. Each description names the
/// shell location as a path string.
/// </summary>
public enum SpecialFolder
{
    [EnumDescription("ControlPanel")]
    ControlPanel = 0,
    [EnumDescription("Desktop")]
    Desktop = 1,
    /// <summary>
    /// The backslash is escaped, so the description reads NetworkNeighborhood\EntireNetwork.
    /// </summary>
    [EnumDescription("NetworkNeighborhood\\EntireNetwork")]
    NetworkNeighborhoodEntireNetwork = 2,
    [EnumDescription("MyComputer")]
    MyComputer = 3,
    [EnumDescription("NetworkNeighborhood")]
    NetworkNeighborhood = 4,
    [EnumDescription("RemoteComputer")]
    RemoteComputer = 5,
    [EnumDescription("UsersFiles")]
    UsersFiles = 6
}
