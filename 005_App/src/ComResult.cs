/// <summary>
/// An HRESULT returned as it is: 0 is S_OK, 1 S_FALSE, negative values are failures.
/// </summary>
public enum ComResult
{
    Ok = 0,
    False = 1,
    Drop = 0x40100,
    Cancel = 0x40101,
    UseDefaultCursors = 0x40102,
}
