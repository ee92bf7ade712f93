/// <summary>
/// Registry view a registration is written to; the other names are the spellings callers use.
/// </summary>
public enum RegistrationCategory
{
    Bitness32 = 0,
    Bitness64 = 1,
    _32BIT = Bitness32,
    _64BIT = Bitness64,
    X64 = Bitness64,
    x64 = Bitness64
}
