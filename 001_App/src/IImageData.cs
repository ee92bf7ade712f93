using System.Drawing;

/// <summary>
/// An icon read from a file.
/// </summary>
public interface IImageData
{
    Icon getIcon();

    string getName();

    void Load(string path);
}
