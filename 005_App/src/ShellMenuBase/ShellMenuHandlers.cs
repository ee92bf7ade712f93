/*
 * Defines the base context-menu extension and four COM-visible subclasses whose attributes bind
 * them to folders, drives, any item or .lnk files. Each subclass supplies only its TargetKind,
 * which the base passes to a lazily created ShellContextMenu2 when the shell asks for a menu.
 */
using System;
using System.Runtime.InteropServices;
using App.Shell.Kinds;
using App.TypeAliases;
using AssociationSupport;
using Bootstrap;
using ShellMenus;
using ShellExtensionCore;
using CyneBex.Common;

namespace ShellMenuBase
{
	public abstract class ShellMenuExtension : ShellExtensionCore.ShellExtension
	{
		/// <summary>
		/// Created on the first menu request and reused for later requests on the same extension
		/// instance.
		/// </summary>
		private ShellContextMenu2 manager;

		protected abstract TargetKind GetItemKind();

		/// <summary>
		/// Runs once, before the first extension of any subclass is used: subscribes to the message
		/// bus, then initializes the bootstrapper.
		/// </summary>
		static ShellMenuExtension()
		{
			MessageBus.Broker.Subscribe(ResourceStrings.StringLookup.GetString(42264), new Action<string>(item => string.IsNullOrEmpty(item)), false);
			Bootstrapper.Initialize();
		}

		protected override bool CanProvideAccessibility() { return true; }
		/// <summary>
		/// Each call asks the cached builder for a menu, passing this instance and the subclass's
		/// item kind.
		/// </summary>
		protected override System.Windows.Forms.ContextMenuStrip CreateContextMenu()
		{
			if (manager == null)
			{
				manager = new ShellContextMenu2();
			}
			return manager.BuildContextMenu(this, GetItemKind());
		}
	}
}

namespace DirectoryMenu
{
    /// <summary>
    /// Folder shell extension.
    /// </summary> 
    [ComVisible(true)]
    [Association(ShellItemKind.Directory, new string[] { })]
    [Guid("81867176-2021-1111-0101-3db410ea1999")]
    [TypeAlias(".CyneBexDirectoryShell")]
    public class DirectoryShellHandler : ShellMenuBase.ShellMenuExtension
    {
        protected override TargetKind GetItemKind()
        {
            return TargetKind.Folder;
        }
    }
}

namespace DriveMenu
{
    /// <summary>
    /// Drive shell extension.
    /// </summary> 
    [ComVisible(true)]
    [Guid("81867176-2021-1111-0102-3db410ea1999")]
    [Association(ShellItemKind.Drive, new string[] { })]
    [TypeAlias(".CyneBexDriveShell")]
    public class DriveShellHandler : ShellMenuBase.ShellMenuExtension
    {
        // Drives are passed to the menu builder as System, not as a drive-specific kind.
        protected override TargetKind GetItemKind()
        {
            return TargetKind.System;
        }
    }
}

namespace FileMenu
{
    /// <summary>
    /// File shell extension.
    /// </summary> 
    [TypeAlias(".CyneBexFileShell")]
    [Association(ShellItemKind.AnyItem, new string[] { })]
    [ComVisible(true)]
    [Guid("81867176-2021-1111-0103-3db410ea1999")]
    public class FileShellHandler : ShellMenuBase.ShellMenuExtension
    {
        protected override TargetKind GetItemKind()
        {
            return TargetKind.Mixed;
        }
    }
}

namespace ShortcutMenu
{
    /// <summary>
    /// .lnk file shell extension.
    /// </summary> 
    [TypeAlias(".CyneBexFileShell")]
    [ComVisible(true)]
    [Association(ShellItemKind.SpecificFiles, new string[] { ".lnk" })]
    [Guid("81867176-2021-1111-0104-3db410ea1999")]
    public class ShortcutShellHandler : ShellMenuBase.ShellMenuExtension
    {
        // Shortcuts get the same Mixed kind as the any-item handler and differ from it in
        // association and identifier.
        protected override TargetKind GetItemKind()
        {
            return TargetKind.Mixed;
        }
    }
}
