using System;

namespace NativeMethods
{
  /// <summary>
  /// Windows API调用
  /// </summary>
  public static class SystemInterop
  {
    /// <summary>
    /// 获取系统信息
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetSystemInfo")]
    public static extern void GetSystemInfo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref NativeSystemInfo.SystemInfo systemInfo);

    /// <summary>
    /// 获取本机系统信息
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetNativeSystemInfo")]
    public static extern void GetNativeSystemInfo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref NativeSystemInfo.SystemInfo systemInfo);

    /// <summary>
    /// 获取产品类型
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetProductInfo")]
    internal static extern bool GetProductInfo(int osMajorVersion, int osMinorVersion, int spMajorVersion, int spMinorVersion, out int productType);

    /// <summary>
    /// 获取系统版本
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetVersionEx")]
    public static extern bool GetVersionEx(ref NativeOsVersion.OsVersionInfo versionInfo);

    /// <summary>
    /// 获取系统度量值
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "GetSystemMetrics")]
    public static extern int GetSystemMetrics(int index);

    /// <summary>
    /// 加载动态链接库
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "LoadLibrary", SetLastError = true)]
    public static extern nint LoadLibrary(string fileName);

    /// <summary>
    /// 获取链接库中函数的地址
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetProcAddress", SetLastError = true)]
    public static extern nint GetProcAddress(nint module, string procName);
  }
}
