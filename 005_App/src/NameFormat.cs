/// <summary>
/// GCS_* kinds of text that IContextMenu.GetCommandString asks for (wide forms).
/// </summary>
public enum NameFormat : uint
{
    Name = 4,
    Info = 5,
    Validate = 6
}
