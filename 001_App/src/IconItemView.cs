/// <summary>
/// A file type that gets the program's icon, and whether that is switched on.
/// </summary>
public class IconItemView
{
    public string Name { get; set; }

    public bool IsEnable { get; set; }

    public string GetName() => Name;

    public void SetName(string value) => Name = value;

    public bool GetIsEnable() => IsEnable;

    public void SetIsEnable(bool value) => IsEnable = value;

    public string ReadName() => Name;

    public bool IsEnabled() => IsEnable;
}
