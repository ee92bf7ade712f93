/// <summary>
/// An icon inside a file: the file and the icon's index ("file,index").
/// </summary>
public struct IconLocation
{
    public string FilePath;

    public int Index;

    public int IconIndex => Index;

    public string filePath => FilePath;

    public int index => Index;
}
