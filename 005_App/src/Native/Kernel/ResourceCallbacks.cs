namespace Native.Kernel;

/// <summary>
/// ENUMRESTYPEPROC of EnumResourceTypes.
/// </summary>
public delegate bool ResourceTypeCallback(nint hModule, nint type, nint param);

/// <summary>
/// ENUMRESNAMEPROC of EnumResourceNames.
/// </summary>
public delegate bool ResourceNameCallback(nint hModule, nint type, nint name, nint param);
