namespace Interop.RootLocations
{
    /// <summary>
    /// Where a folder of the namespace extension appears: under a root of the shell namespace,
    /// as a file system folder that carries a marker file, or as the handler of a file type.
    /// </summary>
    public enum RegistrationTarget
    {
        MyComputer = 0,
        desktopbarTray = 1,
        ControlPanel = 2,
        NetworkPlaces = 3,
        RemoteComputer = 4,
        UserFiles = 5,
        FileSystemFolder = 6,
        FileType = 7,
    }
}
