using System.Drawing;

/// <summary>
/// An icon: one taken out of a file, or an icon file's, read by Load.
/// </summary>
public class FileBitmapSource : IImageData
{
    private Icon icon;

    private string name;

    public FileBitmapSource(string name)
    {
        this.name = name;
    }

    public FileBitmapSource(Icon icon, string name)
    {
        this.icon = icon;
        this.name = name;
    }

    public Icon getIcon() => icon;

    public string getName() => name;

    public void Load(string path)
    {
        icon = new Icon(path);
        name = path;
    }
}
