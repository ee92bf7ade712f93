using System;

/// <summary>
/// CMIC_MASK_* flags of the invoke-command structures.
/// </summary>
[Flags]
public enum StorageKind : uint
{
    None = 0,
    HaveTarget = 0x4000,
    PointInvoke = 0x20000000
}
