using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using App.Flags;
using App.Interop.Attributes;
using App.Interop.Data;
using ShellNative;

namespace FileBrowser.Models
{
    /// <summary>
    /// Represents a shell item, offering managed access to its properties, icon and path
    /// </summary>
    public class ShellItem : IDisposable
    {
        /// <summary>
        /// The desktop item is built on first access to GetInstance and then shared by every
        /// caller.
        /// </summary>
        private static readonly Lazy<ShellItem> mDesktopInstance = new Lazy<ShellItem>(InitializeDesktopInstance);
        private readonly Lazy<Icon> mIconInitializer;
        private readonly Lazy<string> mPathInitializer;
        private ShellAttributes mAttributes;
        private string? mDisplayName;
        private bool mHasSubFolders;
        private int mIconIndex;
        private bool mIsFolder;
        private ShellItem? mParent;
        private nint mRelativePidl;
        private IShellFolder? mShellFolder;
        private string? mTypeName;

        public ShellItem()
        {
            // Path and icon are resolved on first access, once per item; later changes to the PIDL
            // do not refresh them.
            this.mPathInitializer = new Lazy<string>(this.InitializePath);
            this.mIconInitializer = new Lazy<Icon>(this.InitializeIcon);
        }

        /// <summary>
        /// Initializer for the desktop instance
        /// </summary>
        private static ShellItem InitializeDesktopInstance()
        {
            IShellFolder? psf = null;
            int hr = ShellFunctions.GetDesktopFolder(ref psf);
            // Any nonzero HRESULT throws, so a desktop item is never created without its folder.
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            IntPtr pidl = IntPtr.Zero;
            hr = ShellFunctions.GetSpecialFolderLocation(IntPtr.Zero, ShellItemFlags.Desktop, ref pidl);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }
            FileEntry info = new();
            ShellFunctions.GetFileInfoByPidl(pidl, 0, out info, (uint)Marshal.SizeOf(info), ShellFileInfoFlags.Pidl | ShellFileInfoFlags.SmallIcon | ShellFileInfoFlags.DisplayName | ShellFileInfoFlags.SysIconIndex);

            // No PIDL is stored for the desktop, so its GetItemIdList is zero and InitializePath
            // takes the desktop-folder fallback.
            var desktop = new ShellItem() { DisplayName = info.DisplayName };
            desktop.SetIconIndex(info.Index);
            // The desktop always reports sub folders without asking the shell.
            desktop.SetHasSubFolders(true);
            desktop.SetShellItem(psf);
            return desktop;
        }

        /// <summary>
        /// Initializer for the icon
        /// </summary>
        private Icon InitializeIcon()
        {
            // Get the icon
            FileEntry info = new();
            ShellFunctions.GetFileInfoByPidl(this.GetItemIdList(), 0, out info, (uint)Marshal.SizeOf(info), ShellFileInfoFlags.Pidl | ShellFileInfoFlags.AddOverlays | ShellFileInfoFlags.Icon);
            if (info.Icon != IntPtr.Zero)
            {
                var icon = Icon.FromHandle(info.Icon);
                // A handle whose icon has zero height is treated like no icon, and the desktop
                // folder icon is used instead.
                if (icon.Height == 0)
                {
                    return ImageLoader.LoadIcon(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), true);
                }
                return icon;
            }
            return ImageLoader.LoadIcon(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), true);
        }

        /// <summary>
        /// Initializer for the <see cref="Path"/>
        /// </summary>
        private string InitializePath()
        {
            // The buffer starts with 256 characters of capacity for the path the shell writes into
            // it.
            StringBuilder path = new(256);
            ShellFunctions.GetPathFromIdList(this.GetItemIdList(), path);
            // This check runs after the shell call, so a zero PIDL appends the desktop folder path
            // to whatever the buffer already holds.
            if (this.GetItemIdList() == IntPtr.Zero)
            {
                // The desktop has no PIDL
                path.Append(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            }
            return path.ToString();
        }

        /// <summary>
        /// Dispose of allocated resources
        /// </summary>
        public void Dispose()
        {
            if (this.mShellFolder != null)
            {
                Marshal.ReleaseComObject(this.mShellFolder);
            }
            if (this.GetItemIdList() != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(this.GetItemIdList());
            }
            if (this.GetParentIdList() != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(this.GetParentIdList());
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Enumerates the contents of this instance
        /// </summary>
        /// <param name="filter">Kinds of items to enumerate</param>
        /// <returns>A list of enumerated items, folders first</returns>
        public IEnumerable<ShellItem> EnumerateChildren(ElementState filter)
        {
            var shellItems = new List<ShellItem>();

            // Check passed in filter
            var ssf = DropFlags.None;
            // Each requested kind maps to one enumeration flag. With an empty filter, no flags are
            // passed to EnumObjects.
            if (filter.HasFlag(ElementState.Folders))
            {
                ssf |= DropFlags.Folders;
            }
            if (filter.HasFlag(ElementState.NonFolders))
            {
                ssf |= DropFlags.NonFolders;
            }
            if (filter.HasFlag(ElementState.Hidden))
            {
                ssf |= DropFlags.IncludeHidden;
            }
            try
            {
                //Check if enumeration is possible
                if (this.mShellFolder == null)
                {
                    // An item not bound to a folder yields an empty list rather than an error.
                    return shellItems;
                }

                //Get an enumerator
                if (this.mShellFolder.EnumObjects(IntPtr.Zero, ssf, out IDescriptorEnumerator enumerator) != 0)
                {
                    return shellItems;
                }

                // Get the contents
                enumerator.Next(1, out var pidl, out int fetched);
                // Enumeration ends on a zero PIDL or when fewer than one item is fetched.
                while ((pidl != IntPtr.Zero) && (fetched == 1))
                {
                    var item = new ShellItem();
                    try
                    {
                        // A failure while initializing one child is swallowed, and the partly
                        // filled item is still added, so one bad entry does not end the listing.
                        item.InitializeFrom(pidl, this);
                    }
                    catch (Exception)
                    {
                    }
                    shellItems.Add(item);
                    // The enumerator's PIDL is kept by the child as its relative PIDL and freed
                    // when the child is disposed; the absolute PIDL that CombineIdLists returns
                    // also belongs to the child.
                    if (item.GetParentIdList() != pidl)
                    {
                        Marshal.FreeCoTaskMem(pidl);
                    }
                    // Next
                    enumerator.Next(1, out pidl, out fetched);
                }
                Marshal.ReleaseComObject(enumerator);
            }
            catch (Exception)
            {
            }
            // Folders come first, and each group keeps the enumeration order. For example, [a.txt,
            // B/, c.txt] becomes [B/, a.txt, c.txt].
            var items = shellItems.Where(sf => sf.GetIsFolder()).ToList();
            items.AddRange(shellItems.Where(sf => !sf.GetIsFolder()));
            return items;
        }

        /// <summary>
        /// Initializes this instance from the specified pidl value
        /// </summary>
        /// <param name="pidl">relative PIDL</param>
        /// <param name="parent">Parent of this instance</param>
        private void InitializeFrom(nint pidl, ShellItem parent)
        {
            // The parent is needed here because its absolute PIDL and folder interface are used
            // below.
            this.SetParent(parent); // Set parent
            this.SetParentIdList(pidl); // Set this pidl
            // Joining the parent's absolute PIDL with the child's relative one gives an absolute
            // PIDL for the child, which SHGetFileInfo-style calls with the Pidl flag need.
            this.SetItemIdList(ShellFunctions.CombineIdLists(parent.GetItemIdList(), pidl)); // Combine parent with this pidl
            // This mask is both input and output: only the attributes requested here are reported
            // back.
            var attributes = ShellAttributes.HasSubFolder | ShellAttributes.FileSystem | ShellAttributes.Folder | ShellAttributes.Browsable;
            //Get attributes
            parent.mShellFolder!.GetAttributesOf(1, ref pidl, ref attributes);
            //Check if folder
            this.SetIsFolder((attributes & ShellAttributes.Folder) != 0);
            //Check if it has sub folders
            this.SetHasSubFolders((attributes & ShellAttributes.HasSubFolder) != 0);

            // The Pidl flag makes the call read GetItemIdList as an ID list rather than as a path
            // string.
            FileEntry info = new();
            // Get the display name, attributes and icon index
            ShellFunctions.GetFileInfoByPidl(this.GetItemIdList(), 0, out info, (uint)Marshal.SizeOf(info), ShellFileInfoFlags.Pidl | ShellFileInfoFlags.SmallIcon | ShellFileInfoFlags.DisplayName | ShellFileInfoFlags.Attributes | ShellFileInfoFlags.SysIconIndex);
            this.DisplayName = info.DisplayName;
            this.SetAttributes((ShellAttributes)info.Size);
            this.TypeName = info.TypeName;
            this.SetIconIndex(info.Index);

            //Bind if folder
            if (this.GetIsFolder())
            {
                // The folder is stored before the HRESULT is checked; a failure then throws out to
                // the catch in EnumerateChildren.
                uint hResult = parent.mShellFolder.BindToObject(pidl, IntPtr.Zero, ref ShellFunctions.ShellIconIid, out IShellFolder folder);
                this.SetShellItem(folder);
                if (hResult != 0)
                {
                    Marshal.ThrowExceptionForHR((int)hResult);
                }
            }
        }

        /// <summary>
        /// Returns display name of this instance if valid, else <see cref="object.ToString"/>
        /// </summary>
        public override string ToString()
        {
            // Falls back to the type name when the display name is null or empty.
            if (!String.IsNullOrEmpty(this.DisplayName))
                return this.DisplayName;

            return base.ToString()!;
        }

        /// <summary>
        /// Shell attributes of this instance
        /// </summary>
        public ShellAttributes GetAttributes()
        {
            return this.mAttributes;
        }

        private void SetAttributes(ShellAttributes value)
        {
            this.mAttributes = value;
        }

        /// <summary>
        /// Desktop instance
        /// </summary>
        public static ShellItem GetInstance()
        {
            return mDesktopInstance.Value;
        }

        /// <summary>
        /// Display name of this instance
        /// </summary>
        public string? DisplayName
        {
            get
            {
                return this.mDisplayName;
            }
            private set
            {
                this.mDisplayName = value;
            }
        }

        /// <summary>
        /// Determines if this instance has sub folders
        /// </summary>
        public bool GetHasSubFolders()
        {
            return this.mHasSubFolders;
        }

        private void SetHasSubFolders(bool value)
        {
            this.mHasSubFolders = value;
        }

        /// <summary>
        /// Index of the icon
        /// </summary>
        public int GetIconIndex()
        {
            return this.mIconIndex;
        }

        private void SetIconIndex(int value)
        {
            this.mIconIndex = value;
        }

        /// <summary>
        /// Determines if this instance is a folder
        /// </summary>
        public bool GetIsFolder()
        {
            return this.mIsFolder;
        }

        private void SetIsFolder(bool value)
        {
            this.mIsFolder = value;
        }

        /// <summary>
        /// Icon of this item
        /// </summary>
        public Icon GetIcon()
        {
            return this.mIconInitializer.Value;
        }

        /// <summary>
        /// Parent of this instance
        /// </summary>
        public ShellItem? GetParent()
        {
            return this.mParent;
        }

        private void SetParent(ShellItem? value)
        {
            this.mParent = value;
        }

        /// <summary>
        /// Path of this instance
        /// </summary>
        public string Path
        {
            get
            {
                return this.mPathInitializer.Value;
            }
        }

        /// <summary>
        /// Pidl of this instance
        /// </summary>
        public nint GetItemIdList()
        {
            // This is the absolute PIDL, which is zero for the desktop. Dispose frees it when it
            // is nonzero.
            return this.mPidl;
        }

        private void SetItemIdList(nint value)
        {
            this.mPidl = value;
        }

        /// <summary>
        /// Relative pidl of this instance
        /// </summary>
        public nint GetParentIdList()
        {
            // This is the PIDL relative to the parent folder, as the enumerator returned it.
            return this.mRelativePidl;
        }

        private void SetParentIdList(nint value)
        {
            this.mRelativePidl = value;
        }

        /// <summary>
        /// Initialized <see cref="IShellFolder"/> instance
        /// Null if this instance is not bound to a folder
        /// </summary>
        public IShellFolder? GetShellItem()
        {
            // This is null for items that are not folders; EnumerateChildren returns an empty list
            // for them.
            return this.mShellFolder;
        }

        private void SetShellItem(IShellFolder? value)
        {
            this.mShellFolder = value;
        }

        /// <summary>
        /// Type description of this instance
        /// </summary>
        public string? TypeName
        {
            get
            {
                return this.mTypeName;
            }
            private set
            {
                this.mTypeName = value;
            }
        }
        /// <summary>
        /// PIDL of this instance
        /// </summary>
        private nint mPidl;
    }
}
