/// <summary>
/// SICHINTF: how two shell items are compared.
/// </summary>
public enum ItemCompareFlags : uint
{
    Display = 0,
    AllFields = 0x80000000,
}
