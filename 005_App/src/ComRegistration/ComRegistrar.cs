/*
 * Writes, reads and removes COM class registrations and shell handler associations in the Windows
 * registry, picking the 32- or 64-bit registry view from a RegistrationCategory on every call.
 * Most registry access goes through OpenBaseKey, which resolves an IRegistryAccessor from the
 * service locator; the AppId helpers instead open HKLM directly with Microsoft.Win32.RegistryKey.
 * RegisterClass first reads and deletes any existing CLSID entry, then rebuilds it with a
 * LocalServer32 key and a subkey named after the assembly version. ReadClassInfo reads that
 * version subkey back to classify the class. Handler registration expands each association
 * attribute into key paths with GetRegistrationKeys, turns each one into a concrete path with
 * BuildKeyPath, and stores the CLSID as that key's default value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Linq;
using RegistryValues;
using Model.Named;
using App.FieldMetadata;
using App.EnumLabels;
using Microsoft.Win32;
using App.Shell.Kinds;
using Interop.RegistryProviders;
using AssociationSupport;
using ShellHandlers2;
using App.ComRegistration;
using App.Registry;
using ComServices;
using EnumAttributes;
using EnumLookup;
using GuidExtensions;
using ServiceRegistry;

namespace ComRegistration
{
  public static partial class ComRegistrar
  {
    #region

    /// <summary>
    /// Replaces the class's CLSID entry in the chosen view. Reading the old entry goes through
    /// ReadClassInfo, which also needs the AppId key to open, so registration throws before writing
    /// anything when that key is missing. Assembly identity is written twice: on LocalServer32 and
    /// on a subkey named after the assembly version, e.g. 1.2.0.0. ReadClassInfo reads only the
    /// first version subkey it finds, and deleting the old key first leaves exactly one to be read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterClass(INamedItem shellObj, RegistrationCategory bitness, bool noAssembly)
    {
      // Remove previous registration, if any.
      ClassRegistration oldLocalInfo = GetRegisteredClass(shellObj, bitness);
      // ReadClassInfo returns null only when no CLSID subkey exists, so any existing entry, even
      // one classified as None, is deleted before it is recreated.
      if (oldLocalInfo != null)
        RemoveClassKey(shellObj, bitness);

      // Open CLSID root key
      Guid shellObjClsid = shellObj.GetIdentifier();
      using (IRegistryKeyHandle clsidRoot = OpenRegClsids(bitness, RegistryKeyPermissionCheck.ReadWriteSubTree))
      {
        // Create a subkey for this class
        using (IRegistryKeyHandle shellObjKey = clsidRoot.CreateSubKey(GuidConverter.ToFormattedString(shellObjClsid)))
        {
          if (shellObjKey == null)
            throw new InvalidOperationException("Unable to create entry under CLSID!");

          // Set the default name
          if (!String.IsNullOrEmpty(shellObj.DisplayName))
            shellObjKey.SetValue(null, shellObj.DisplayName, RegistryValueKind.String);

          // The LocalServer32 default value is set to DEFAULT_LOCAL_SERVER, and ReadClassInfo uses
          // an exact match on this value to classify the entry as a .NET assembly rather than a
          // native server.
          using (IRegistryKeyHandle localServerKey = shellObjKey.CreateSubKey(CLSID_SUBKEY_LOCAL_SERVER32))
          {
            if (localServerKey == null)
              throw new InvalidOperationException("Unable to create entry under CLSID!");

            // Write assembly information.
            localServerKey.SetValue(null, DEFAULT_LOCAL_SERVER);

            // All values come from the runtime type of shellObj, so the registered class is the
            // concrete implementing type and its containing assembly, not the INamedItem
            // interface.
            string version = shellObj.GetType().Assembly.GetName().Version.ToString();
            string assemblyName = shellObj.GetType().Assembly.FullName;
            string className = shellObj.GetType().FullName;
            string runtimeVersion = shellObj.GetType().Assembly.ImageRuntimeVersion;
            string codeBase = shellObj.GetType().Assembly.CodeBase;

            localServerKey.SetValue(VALUE_ASSEMBLY, assemblyName);
            localServerKey.SetValue(VALUE_CLASS, className);
            localServerKey.SetValue(VALUE_RUNTIME_VERSION, runtimeVersion);
            localServerKey.SetValue(VALUE_THREADING_MODEL, VALUE_CODEBASE_EMPTY);
            // CodeBase is written, on both keys, only when noAssembly is true; ReadClassInfo reads
            // it back from the version subkey and leaves CodeBase null when it is absent.
            if (noAssembly)
              localServerKey.SetValue(VALUE_CODE_BASE, codeBase);

            // Create a subkey with version number (for 'side by side' execution).
            using (IRegistryKeyHandle localServerVerKey = localServerKey.CreateSubKey(version))
            {
              if (localServerVerKey == null)
                throw new InvalidOperationException("Unable to create entry under CLSID!");

              // Write assembly information for this version
              localServerVerKey.SetValue(VALUE_ASSEMBLY, assemblyName);
              localServerVerKey.SetValue(VALUE_CLASS, className);
              localServerVerKey.SetValue(VALUE_RUNTIME_VERSION, runtimeVersion);
              if (noAssembly)
                localServerVerKey.SetValue(VALUE_CODE_BASE, codeBase);
            }
          }
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool RemoveClassKey(INamedItem shellObj, RegistrationCategory bitness)
    {
      // Returns false without deleting anything when no subkey matches the formatted CLSID. The
      // match ignores case, so a key stored in different letter case is still found and then
      // deleted under the name this method formats.
      using (IRegistryKeyHandle clsidRegKey = OpenRegClsids(bitness, RegistryKeyPermissionCheck.ReadWriteSubTree))
      {
        string desiredSubKeyName = GuidConverter.ToFormattedString(shellObj.GetIdentifier());
        var findMatchingSubKeyName = System.Linq.Enumerable.Any(clsidRegKey.GetSubKeyNames(), subKeyName => subKeyName.Equals(desiredSubKeyName, StringComparison.OrdinalIgnoreCase));
        if (!findMatchingSubKeyName)
          return false;

        // Remove sub-key
        clsidRegKey.DeleteSubKey(desiredSubKeyName);
      }
      return true;
    }

    // Implements [HKLM\SOFTWARE\Classes\AppId\{CLSID}]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterComType(INamedItem shellObj, RegistrationCategory bitness)
    {
      // Unregistration runs these two steps in reverse order, removing the AppId value before
      // calling ComRegistrationService.Unregister.
      ComRegistrationService.Register(shellObj.GetType(), bitness);
      InstallLaunchPermission(shellObj, bitness);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnregisterComType(INamedItem shellObj, RegistrationCategory bitness)
    {
      UninstallLaunchPermission(shellObj, bitness);
      ComRegistrationService.Unregister(shellObj.GetType(), bitness);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<ClassRegistration> EnumerateRegisteredClasses(RegistrationCategory bitness, ComCategory supportedSchemes)
    {
      // Keyed by the CLSID read from the registry, so a class found under several classes-root
      // keys or several schemes collapses into one ClassRegistration that has one entry per key
      // where it was found.
      Dictionary<Guid, ClassRegistration> result = new Dictionary<Guid, ClassRegistration>();
      using (IRegistryKeyHandle root = OpenClassesRoot(bitness))
      {
        // Every classes-root subkey that does not start with RESERVED_KEY_PREFIX is a candidate;
        // StartsWith(string) here compares with the current culture and is case-sensitive.
        var clsidCadidates = root.GetSubKeyNames()
          .Where(subKeyName => !subKeyName.StartsWith(RESERVED_KEY_PREFIX));

        foreach (string clsidCandidate in clsidCadidates)
        {
          // Each ComCategory value is probed for every candidate. Values without a
          // ConfigFieldAttribute are skipped, and the attribute's label names the subkey under the
          // candidate's PROGID subkey.
          foreach (ComCategory scheme in System.Enum.GetValues(typeof(ComCategory)))
          {
            ConfigFieldAttribute schemeInfo = AttributeHelper.GetEnumAttribute<ConfigFieldAttribute>(scheme);
            if (schemeInfo == null)
              continue;

            // Required schemes store one CLSID per child key under the label key, and the child's
            // name becomes DisplayName. Other schemes store the CLSID directly as the label key's
            // default value. A missing label key skips the scheme for that candidate.
            if (schemeInfo.GetRequired())
            {
              string progidKeyWithVersion = clsidCandidate + $@"\{CLSID_SUBKEY_PROGID}\" + schemeInfo.GetLabel();
              using (IRegistryKeyHandle progidKey = root.OpenSubKey(progidKeyWithVersion, RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey))
              {
                if (progidKey == null)
                  continue;

                foreach (string subKeyName in progidKey.GetSubKeyNames())
                {
                  using (IRegistryKeyHandle versionKey = progidKey.OpenSubKey(subKeyName, RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey))
                  {
                    // The default value falls back to string.Empty when absent, which fails the
                    // GUID parse, so child keys without a CLSID are skipped rather than recorded.
                    if (!Guid.TryParse(versionKey.GetValue(null, string.Empty).ToString(), out Guid foundClsid))
                      continue;

                    Trace.WriteLine($"-> Found {clsidCandidate} with {scheme} and sub-key {subKeyName}");

                    // Save new element
                    if (!result.ContainsKey(foundClsid))
                    {
                      // Only the first match for a CLSID sets its server scheme, class id and, for
                      // required schemes, its display name; later matches for the same CLSID keep
                      // those values and only add an entry.
                      result[foundClsid] = new ClassRegistration()
                      {
                        DisplayName = subKeyName,
                      };
                      result[foundClsid].SetServer(scheme);
                      result[foundClsid].SetClassId(foundClsid);
                    }
                    result[foundClsid].Entries.Add(new EnumValueResolver(clsidCandidate));
                  }
                }
              }
            }
            else
            {
              string progidKeyWithoutVersion = $@"{clsidCandidate}\{CLSID_SUBKEY_PROGID}\{schemeInfo.GetLabel()}";
              using (IRegistryKeyHandle progidKey = root.OpenSubKey(progidKeyWithoutVersion, RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey))
              {
                if (progidKey == null)
                  continue;

                if (!Guid.TryParse(progidKey.GetValue(null, string.Empty).ToString(), out Guid foundClsid))
                  continue;

                Trace.WriteLine($"-> Found {clsidCandidate} with {scheme} and sub-key <none>");

                // Save new element
                if (!result.ContainsKey(foundClsid))
                {
                  result[foundClsid] = new ClassRegistration();
                  result[foundClsid].SetServer(scheme);
                  result[foundClsid].SetClassId(foundClsid);
                }
                result[foundClsid].Entries.Add(new EnumValueResolver(clsidCandidate));
              }
            }
          }
        }
      }
      return result.Values;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ClassRegistration GetRegisteredClass(INamedItem shellObj, RegistrationCategory bitness)
    {
      return ReadClassInfo(shellObj.GetIdentifier(), bitness);
    }

    /// <summary>
    /// Classifies the CLSID entry. It returns null when the CLSID key is missing. It returns None
    /// when LocalServer32 is missing, has an empty default or has no subkeys. The result is
    /// DotNetAssembly when the default equals DEFAULT_LOCAL_SERVER, and Win32Native for any other
    /// non-empty default, whose text becomes the ProgId. IsEnabled reflects whether the AppId key
    /// holds a value named after the CLSID.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ClassRegistration ReadClassInfo(Guid clsid, RegistrationCategory bitness)
    {
      // Checked before the CLSID key is opened, so a missing AppId key throws even for a class
      // that is not registered.
      bool hasAppIdInfo = GetHasAppIdInfo(clsid, bitness);
      using (IRegistryKeyHandle root = OpenRegClsids(bitness, RegistryKeyPermissionCheck.ReadSubTree))
      {
        using (IRegistryKeyHandle shellObjKey = root.OpenSubKey(GuidConverter.ToFormattedString(clsid)))
        {
          if (shellObjKey == null)
            return null;

          using (IRegistryKeyHandle localServerKey = shellObjKey.OpenSubKey(CLSID_SUBKEY_LOCAL_SERVER32))
          {
            if (localServerKey != null)
            {
              // GetRegStringValue maps a missing value to an empty string, so a missing default
              // and an empty default both produce None.
              string defaultValue = GetRegStringValue(localServerKey, null);
              if (string.IsNullOrEmpty(defaultValue))
                return new ClassRegistration(RegistrationInfo.None, clsid);

              string threadingModel = GetRegStringValue(localServerKey, VALUE_THREADING_MODEL);
              if (defaultValue == DEFAULT_LOCAL_SERVER)
              {
                // Only the first version subkey is read, and RegisterClass recreates the key so
                // that it holds a single one. A listed subkey name that then fails to open throws
                // instead of returning None.
                string version = localServerKey.GetSubKeyNames().FirstOrDefault();
                if (version == null)
                  return new ClassRegistration(RegistrationInfo.None, clsid);

                using (IRegistryKeyHandle versionKey = localServerKey.OpenSubKey(version))
                {
                  if (versionKey == null)
                    throw new InvalidOperationException("Failed to get version sub-key");

                  string assembly = GetRegStringValue(versionKey, VALUE_ASSEMBLY);
                  string className = GetRegStringValue(versionKey, VALUE_CLASS);
                  string runtimeVersion = GetRegStringValue(versionKey, VALUE_RUNTIME_VERSION);
                  object codebaseValue = versionKey.GetValue(VALUE_CODE_BASE, null);

                  var info = new ClassRegistration(RegistrationInfo.DotNetAssembly, clsid)
                  {
                    ThreadingModel = threadingModel,
                    Assembly = assembly,
                  };
                  // SetTypeName receives the version subkey name, e.g. 1.2.0.0. ThreadingModel
                  // comes from LocalServer32 itself, while assembly, class, runtime version and
                  // code base come from the version subkey.
                  info.SetTypeName(version);
                  info.Class = className;
                  info.RuntimeVersion = runtimeVersion;
                  info.CodeBase = codebaseValue?.ToString();
                  info.SetIsEnabled(hasAppIdInfo);
                  return info;
                }
              }
              else
              {
                var info = new ClassRegistration(RegistrationInfo.Win32Native, clsid)
                {
                  ThreadingModel = threadingModel,
                };
                info.SetProgId(defaultValue);
                info.SetIsEnabled(hasAppIdInfo);
                return info;
              }
            }
          }
          // Reached when the CLSID key exists but has no LocalServer32 subkey.
          return new ClassRegistration(RegistrationInfo.None, clsid);
        }
      }
    }

    /// <summary>
    /// Overwrites the CLSID key's default value, which RegisterClass fills from DisplayName. It
    /// throws instead of creating the key when the key is missing or cannot be opened for SetValue.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetClassDescription(Guid clsid, string displayName, RegistrationCategory bitness)
    {
      using (IRegistryKeyHandle root = OpenRegClsids(bitness, RegistryKeyPermissionCheck.ReadWriteSubTree))
      using (IRegistryKeyHandle regKey = root.OpenSubKey(GuidConverter.ToFormattedString(clsid), RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.SetValue))
      {
        if (regKey == null)
          throw new InvalidOperationException($"Key for {clsid} does not exists or permission was denied");

        regKey.SetValue(null, displayName, RegistryValueKind.String);
      }
    }

    /// <summary>
    /// Writes model as an integer value named VALUE_THREADING_MODEL_W161S on the CLSID key itself,
    /// not on LocalServer32, where RegisterClass writes VALUE_THREADING_MODEL.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetClassFlags(Guid clsid, RegistrationCategory bitness, int model)
    {
      using (IRegistryKeyHandle root = OpenRegClsids(bitness, RegistryKeyPermissionCheck.ReadWriteSubTree))
      using (IRegistryKeyHandle regKey = root.OpenSubKey(GuidConverter.ToFormattedString(clsid), RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.SetValue))
      {
        if (regKey == null)
          throw new InvalidOperationException($"Key for {clsid} does not exists or permission was denied");

        regKey.SetValue(VALUE_THREADING_MODEL_W161S, (int)model);
      }
    }

    /// <summary>
    /// For each association attribute, every key path from GetRegistrationKeys is turned into a
    /// handler key by BuildKeyPath and created under the classes root, with the formatted CLSID as
    /// its default value. GetRegistrationKeys receives the same bitness, so ClassName lookups read
    /// the same registry view that is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RegisterCategoryImplementations(Guid clsid, CategoryKind serverType, string serverBinaryName, IEnumerable<AssociationAttribute> schemeInfos, RegistrationCategory bitness)
    {
      foreach (AssociationAttribute schemeInfo in schemeInfos)
      {
        // Find all directories to pass through
        IEnumerable<string> progIdKeyPaths = GetRegistrationKeys(schemeInfo.Kind(), schemeInfo.Associations(), bitness);
        using (IRegistryKeyHandle root = OpenClassesRoot(bitness))
        {
          foreach (string progIdConcreteKeyPath in progIdKeyPaths)
          {
            string progidKeyPath = BuildKeyPath(progIdConcreteKeyPath, serverType, serverBinaryName);
            using (IRegistryKeyHandle progidKey = root.CreateSubKey(progidKeyPath))
            {
              if (progidKey == null)
                throw new InvalidOperationException($"Unexpected error while opening '{progidKeyPath}'");
              progidKey.SetValue(null, GuidConverter.ToFormattedString(clsid));
            }

            if (serverType == CategoryKind.IconHandler)
              CreateCurVerSubkey(root, progIdConcreteKeyPath);
          }
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CreateCurVerSubkey(IRegistryKeyHandle root, string subKeyName)
    {
    }

    /// <summary>
    /// Restores the CurVer key's default value from the value named VALUE_CURVER_DEFAULT_NAME when
    /// that value exists, then deletes the subkey tree of that name. It throws when either the
    /// association key or its CurVer subkey cannot be opened.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void RemoveCurVerSubkey(IRegistryKeyHandle root, string subKeyName)
    {
      using (IRegistryKeyHandle parentKey = root.OpenSubKey(subKeyName))
      {
        if (parentKey == null)
          throw new InvalidOperationException($"Unable to open {subKeyName}");

        using (IRegistryKeyHandle curVerKey = parentKey.OpenSubKey(CLSID_SUBKEY_CURVER, RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.QueryValues | System.Security.AccessControl.RegistryRights.SetValue | System.Security.AccessControl.RegistryRights.CreateSubKey | System.Security.AccessControl.RegistryRights.EnumerateSubKeys | System.Security.AccessControl.RegistryRights.Notify | System.Security.AccessControl.RegistryRights.ReadPermissions))
        {
          if (curVerKey == null)
            throw new InvalidOperationException($"Unable to open {CLSID_SUBKEY_CURVER}, in {subKeyName}");

          var valueNames = curVerKey.GetValueNames();
          // Matched with exact, case-sensitive comparison, unlike the ordinal ignore-case CLSID
          // matches elsewhere in this class.
          if (System.Linq.Enumerable.Any(valueNames, valueName => valueName == VALUE_CURVER_DEFAULT_NAME))
          {
            string defaultValue = curVerKey.GetValue(VALUE_CURVER_DEFAULT_NAME, string.Empty).ToString();
            curVerKey.SetValue(null, defaultValue);
            curVerKey.DeleteSubKeyTree(VALUE_CURVER_DEFAULT_NAME);
          }
        }
      }
    }

    /// <summary>
    /// Walks the same paths as RegisterCategoryImplementations. For icon handlers it deletes the
    /// handler key first and then handles CurVer on the unexpanded association path.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void UnregisterCategoryImplementations(Guid clsid, CategoryKind serverType, string serverBinaryName, IEnumerable<AssociationAttribute> schemeInfos, RegistrationCategory bitness)
    {
      foreach (AssociationAttribute schemeInfo in schemeInfos)
      {
        // Find all directories to pass through
        IEnumerable<string> progIdKeyPaths = GetRegistrationKeys(schemeInfo.Kind(), schemeInfo.Associations(), bitness);
        using (IRegistryKeyHandle root = OpenClassesRoot(bitness))
        {
          foreach (string progIdConcreteKeyPath in progIdKeyPaths)
          {
            string progidKeyPath = BuildKeyPath(progIdConcreteKeyPath, serverType, serverBinaryName);
            root.DeleteSubKey(progidKeyPath, false);

            if (serverType == CategoryKind.IconHandler)
              RemoveCurVerSubkey(root, progIdConcreteKeyPath);
          }
        }
      }
    }

    // Explorer finds the overlay handlers under this machine-wide key: one sub-key per handler,
    // whose default value is the handler's CLSID.
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RegisterOverlayIdentifier(Guid clsid, string name, RegistrationCategory bitness)
    {
      // name is appended to REGPATH_OVERLAY_IDENTIFIERS without a separator, so that prefix must
      // end with a backslash for name to become a child key. The key always lives in HKLM, in the
      // view picked by bitness.
      using (IRegistryKeyHandle root = OpenBaseKey(RegistryHive.LocalMachine, bitness))
      using (IRegistryKeyHandle overlayKey = root.CreateSubKey(REGPATH_OVERLAY_IDENTIFIERS + name))
        overlayKey.SetValue(null, GuidConverter.ToFormattedString(clsid));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void UnregisterOverlayIdentifier(string name, RegistrationCategory bitness)
    {
      // Builds the same concatenated path as RegisterOverlayIdentifier, so name must match the one
      // used at registration.
      using (IRegistryKeyHandle root = OpenBaseKey(RegistryHive.LocalMachine, bitness))
        root.DeleteSubKey(REGPATH_OVERLAY_IDENTIFIERS + name, false);
    }

    /// <summary>
    /// Maps an association kind to the classes-root paths that receive handler keys. FileExtension
    /// and LibAndClassName values are used as given, and ClassName values are each resolved through
    /// RegistryReader.ReadRegistryStringFallback against the classes root. Any other kind yields
    /// the single path from its EnumLabel description, or throws when it has none.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static IEnumerable<string> GetRegistrationKeys(ShellItemKind scheme, IEnumerable<string> values, RegistrationCategory bitness)
    {
      switch (scheme)
      {
        case ShellItemKind.FileExtension:
          return values;

        case ShellItemKind.ClassName:
          {
            using (IRegistryKeyHandle classesKey = OpenClassesRoot(bitness))
            {
              // ToArray runs every lookup while classesKey is still open; a deferred Select would
              // run after the using block has disposed the key.
              return values.Select(@extension => RegistryReader.ReadRegistryStringFallback(classesKey, @extension, true)).ToArray();
            }
          }

        case ShellItemKind.LibAndClassName:
          return values;

        default:
          {
            string singleValue = EnumLabelAttribute.GetEnumDescription(scheme);
            if (singleValue != null)
              return new[] { singleValue };

            throw new InvalidOperationException($"ProgIdScheme: '{scheme}' not supported!");
          }
      }
    }

    /// <summary>
    /// Picks the key-path format string for a handler category. {0} is always the association path,
    /// and only ContextMenu and PropertySheet also insert serverBinaryName as {1}. None returns
    /// null, and any other unlisted category throws ArgumentOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string BuildKeyPath(string prefix, CategoryKind serverType, string serverBinaryName)
    {
      switch (serverType)
      {
        case CategoryKind.ContextMenu:
          return string.Format(REGPATH_FORMAT_PROGIDS_UNVERSIONED, prefix, serverBinaryName);

        case CategoryKind.PropertySheet:
          return string.Format(REGPATH_FORMAT_PROGIDS_VERSIONED, prefix, serverBinaryName);

        case CategoryKind.IconHandler:
          return string.Format(REGPATH_FORMAT_PROGIDS_VERSIONINDEPENDENT, prefix);

        case CategoryKind.InfoTipHandler:
          return string.Format(REGPATH_FORMAT_PROGIDS_VERSIONINDEPENDENT_AND_UNVERSIONED, prefix);

        case CategoryKind.DropHandler:
          return string.Format(REGPATH_FORMAT_CLASS_KEY, prefix);

        case CategoryKind.PreviewHandler:
          return string.Format(REGPATH_FORMAT_SHELLEX, prefix);

        case CategoryKind.DataHandler:
          return string.Format(REGPATH_FORMAT_DEFAULT_ICON, prefix);

        case CategoryKind.ThumbnailHandler:
        case CategoryKind.ItemThumbnailHandler:
          return string.Format(REGPATH_FORMAT_APP_PATH, prefix);

        case CategoryKind.None:
          return null;

        default:
          throw new ArgumentOutOfRangeException($"LocalServerType: '{serverType}' not supported!");
      }
    }

    /// <summary>
    /// Opens the CLSID subkey of the classes root in the chosen view and throws instead of
    /// returning null when it cannot be opened; callers dispose the returned key in using blocks.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static IRegistryKeyHandle OpenRegClsids(RegistrationCategory bitness, RegistryKeyPermissionCheck permissionCheck)
    {
      var result = OpenClassesRoot(bitness).OpenSubKey(CLSID_SUBKEY_CLSID, permissionCheck, System.Security.AccessControl.RegistryRights.QueryValues | System.Security.AccessControl.RegistryRights.EnumerateSubKeys | System.Security.AccessControl.RegistryRights.ReadPermissions);
      if (result == null)
        throw new InvalidOperationException("Unable to open CLSID registry key");

      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static IRegistryKeyHandle OpenClassesRoot(RegistrationCategory bitness)
    {
      return OpenBaseKey(RegistryHive.ClassesRoot, bitness);
    }

    /// <summary>
    /// The accessor is resolved from ServiceLocator on every call. Only Bitness64 selects the
    /// 64-bit view, and every other RegistrationCategory value falls to the 32-bit view.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static IRegistryKeyHandle OpenBaseKey(RegistryHive hive, RegistrationCategory bitness)
    {
      var platfom = ServiceLocator.Resolve<IRegistryAccessor>();
      if (bitness == RegistrationCategory.Bitness64)
        return platfom.OpenBaseKey(hive, RegistryView.Registry64);
      else
        return platfom.OpenBaseKey(hive, RegistryView.Registry32);
    }

    /// <summary>
    /// Returns an empty string for a missing or null value, so callers cannot tell a missing value
    /// from an empty one; non-string values are converted with ToString.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string GetRegStringValue(IRegistryKeyHandle key, string valueName)
    {
      object value = key.GetValue(valueName);
      return value == null ? string.Empty : value.ToString();
    }

    /// <summary>
    /// Records the class under the HKLM AppId key as a value, named by the formatted CLSID with the
    /// display name as data, rather than as a subkey. The three AppId helpers open the registry
    /// through Microsoft.Win32.RegistryKey directly, not through IRegistryAccessor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void InstallLaunchPermission(INamedItem shellObj, RegistrationCategory bitness)
    {
      using (RegistryKey regKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, (bitness == RegistrationCategory.Bitness64) ? RegistryView.Registry64 : RegistryView.Registry32))
      using (RegistryKey appids = regKeyLocalMachine.OpenSubKey(REGCONFIG_APPIDS, RegistryKeyPermissionCheck.ReadWriteSubTree))
      {
        if (appids == null)
          throw new InvalidOperationException(@"Unable to open HLKM\SOFTWARE\CLASSES\AppId");

        appids.SetValue(GuidConverter.ToFormattedString(shellObj.GetIdentifier()), shellObj.DisplayName);
      }
    }

    /// <summary>
    /// True when any value name under the AppId key equals the formatted CLSID, ignoring case;
    /// ReadClassInfo uses this result to set IsEnabled.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool GetHasAppIdInfo(Guid serverClsid, RegistrationCategory bitness)
    {
      using (RegistryKey regKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, (bitness == RegistrationCategory.Bitness64) ? RegistryView.Registry64 : RegistryView.Registry32))
      using (RegistryKey appids = regKeyLocalMachine.OpenSubKey(REGCONFIG_APPIDS, RegistryKeyPermissionCheck.ReadSubTree))
      {
        if (appids == null)
          throw new InvalidOperationException(@"Unable to open HLKM\SOFTWARE\CLASSES\AppId");

        var valueNames = appids.GetValueNames();
        return System.Linq.Enumerable.Any(valueNames, vn => vn.Equals(GuidConverter.ToFormattedString(serverClsid), StringComparison.OrdinalIgnoreCase));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void UninstallLaunchPermission(INamedItem shellObj, RegistrationCategory bitness)
    {
      using (RegistryKey regKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, (bitness == RegistrationCategory.Bitness64) ? RegistryView.Registry64 : RegistryView.Registry32))
      using (RegistryKey appids = regKeyLocalMachine.OpenSubKey(REGCONFIG_APPIDS, RegistryKeyPermissionCheck.ReadWriteSubTree))
      {
        if (appids == null)
          throw new InvalidOperationException(@"Unable to open HLKM\SOFTWARE\CLASSES\AppId");

        // Passing false to DeleteValue makes a missing value a no-op, so unregistering a class
        // that has no AppId value does not throw; a missing AppId key still throws above.
        appids.DeleteValue(GuidConverter.ToFormattedString(shellObj.GetIdentifier()), false);
      }
    }
    #endregion

  }
}
