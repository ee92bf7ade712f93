namespace ComRegistration
{
  /// <summary>
  /// Key and value names under which ComRegistrar writes and reads a class registration.
  /// </summary>
  public static partial class ComRegistrar
  {
    private const string CLSID_SUBKEY_CLSID = "CLSID";
    private const string CLSID_SUBKEY_LOCAL_SERVER32 = "InprocServer32";
    private const string CLSID_SUBKEY_PROGID = "ShellEx";
    private const string CLSID_SUBKEY_CURVER = "DefaultIcon";
    private const string DEFAULT_LOCAL_SERVER = "mscoree.dll";
    private const string RESERVED_KEY_PREFIX = ".";
    private const string REGCONFIG_APPIDS = @"SOFTWARE\Classes\AppID";
    private const string REGPATH_OVERLAY_IDENTIFIERS = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ShellIconOverlayIdentifiers\";

    private const string VALUE_ASSEMBLY = "Assembly";
    private const string VALUE_CLASS = "Class";
    private const string VALUE_RUNTIME_VERSION = "RuntimeVersion";
    private const string VALUE_THREADING_MODEL = "ThreadingModel";
    private const string VALUE_CODEBASE_EMPTY = "Both";
    private const string VALUE_CODE_BASE = "CodeBase";
    private const string VALUE_CURVER_DEFAULT_NAME = "Backup_DefaultIcon";
    private const string VALUE_THREADING_MODEL_W161S = "Attributes";

    private const string REGPATH_FORMAT_PROGIDS_UNVERSIONED = @"{0}\ShellEx\ContextMenuHandlers\{1}";
    private const string REGPATH_FORMAT_PROGIDS_VERSIONED = @"{0}\ShellEx\PropertySheetHandlers\{1}";
    private const string REGPATH_FORMAT_PROGIDS_VERSIONINDEPENDENT = @"{0}\ShellEx\IconHandler";
    private const string REGPATH_FORMAT_PROGIDS_VERSIONINDEPENDENT_AND_UNVERSIONED = @"{0}\ShellEx\{{00021500-0000-0000-C000-000000000046}}";
    private const string REGPATH_FORMAT_CLASS_KEY = @"{0}\ShellEx\DropHandler";
    private const string REGPATH_FORMAT_SHELLEX = @"{0}\ShellEx\{{8895b1c6-b41f-4c1c-a562-0d564250836f}}";
    private const string REGPATH_FORMAT_DEFAULT_ICON = @"{0}\ShellEx\DataHandler";
    private const string REGPATH_FORMAT_APP_PATH = @"{0}\ShellEx\{{e357fccd-a995-4576-b01f-234630154e96}}";
  }
}
