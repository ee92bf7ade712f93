/*
 * Caches two startup flags read from the registry and writes them back when they change. The
 * machine flag is a "Colors.Desktop" subkey under the local machine Run key. The user flag is an
 * "AutoRun" DWORD of 1 under the current user's Run key. Setters store the value, then touch the
 * registry only when it differs from what the registry currently shows.
 */
using App.Registry;
using Interop.RegistryProviders;
using Microsoft.Win32;
using ServiceRegistry;
using System;
using System.Runtime.CompilerServices;

namespace StartupSettings;

public class AutoRun
{
    /// <summary>
    /// Cached machine-wide flag; setters assign it before calling the update that compares it with
    /// the registry.
    /// </summary>
    private bool _isAutoRunEnabled;
    /// <summary>
    /// Cached per-user flag behind DesktopProcess, mirroring the "AutoRun" value.
    /// </summary>
    private bool _isDesktopProcess;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public AutoRun()
    {
        // Reads both flags at construction, so a missing current-user Run key makes the
        // constructor throw through CreateRegistry.
        this.UpdateFields();
    }

    /// <summary>
    /// True when the machine-wide Run key holds the "Colors.Desktop" subkey.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsAutoRunGlobalEnabled()
    {
        using var localMachine = ServiceLocator
            .Resolve<IRegistryAccessor>()
            .OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);

        using var runKey = localMachine
            .OpenSubKey(
                "Software\\Microsoft\\Windows\\CurrentVersion\\Run"
            );

        // A missing Run key counts as disabled here, unlike the user check, which throws.
        if (runKey is null)
        {
            return false;
        }

        using var entry = runKey.OpenSubKey("Colors.Desktop");

        return entry is not null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsAutoRunUserEnabled()
    {
        using var currentUser = ServiceLocator
            .Resolve<IRegistryAccessor>()
            .OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

        using var key = CreateRegistry(
            currentUser,
            RegistryKeyPermissionCheck.ReadSubTree
        );

        // Only an int value of exactly 1 counts as enabled; a missing value, a string "1" or any
        // other number gives false.
        return key.GetValue(
            "AutoRun",
            null
        ) is int value
            ? value is 1
            : false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateFields()
    {
        this._isAutoRunEnabled = IsAutoRunGlobalEnabled();
        this._isDesktopProcess = IsAutoRunUserEnabled();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateGlobalEnable()
    {
        var registry = ServiceLocator.Resolve<IRegistryAccessor>();

        // Comparing with the live registry rather than the old cache means setting true when the
        // subkey already exists writes nothing.
        if (IsAutoRunGlobalEnabled() == this._isAutoRunEnabled)
        {
            return;
        }

        if (this._isAutoRunEnabled)
        {
            using var baseKey = registry
                .OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);

            using var runKey = CreateRegistry(
                baseKey,
                RegistryKeyPermissionCheck.ReadWriteSubTree
            );

            runKey.CreateSubKey("Colors.Desktop");
        }
        else
        {
            using var baseKey = registry
                .OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);

            using var runKey = CreateRegistry(
                baseKey,
                RegistryKeyPermissionCheck.ReadWriteSubTree
            );

            runKey.DeleteSubKey("Colors.Desktop");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateUserEnable()
    {
        var registry = ServiceLocator.Resolve<IRegistryAccessor>();

        // The delete branch runs only when the registry currently reads 1, so the "AutoRun" value
        // is known to exist when it is removed.
        if (IsAutoRunUserEnabled() == this._isDesktopProcess)
        {
            return;
        }

        if (this._isDesktopProcess)
        {
            using var baseKey = registry
                .OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

            using var key = CreateRegistry(
                baseKey,
                RegistryKeyPermissionCheck.ReadWriteSubTree
            );

            key.SetValue(
                "AutoRun",
                1,
                RegistryValueKind.DWord
            );
        }
        else
        {
            using var baseKey = registry
                .OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

            using var key = CreateRegistry(
                baseKey,
                RegistryKeyPermissionCheck.ReadWriteSubTree
            );

            key.DeleteValue("AutoRun");
        }
    }

    /// <summary>
    /// Opens the Run key under the given hive with the requested permission check, throwing
    /// InvalidOperationException if it is absent, so callers never receive null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static IRegistryKeyHandle CreateRegistry(IRegistryKeyHandle key, RegistryKeyPermissionCheck permissionCheck)
    {
        var subKey = key.OpenSubKey(
            "Software\\Microsoft\\Windows\\CurrentVersion\\Run",
            permissionCheck
        );

        return subKey is null ? throw new InvalidOperationException() : subKey;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetMachineStartupEnabled()
    {
        return this._isAutoRunEnabled;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMachineStartupEnabled(bool value)
    {
        // Assigned before the update because UpdateGlobalEnable reads this field to choose between
        // creating and deleting the subkey.
        this._isAutoRunEnabled = value;
        this.UpdateGlobalEnable();
    }

    /// <summary>
    /// Reports and sets the per-user startup flag; the setter writes through to the registry the
    /// same way SetMachineStartupEnabled does.
    /// </summary>
    public bool DesktopProcess
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => this._isDesktopProcess;

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this._isDesktopProcess = value;
            this.UpdateUserEnable();
        }
    }
}
