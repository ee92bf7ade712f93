// Stand-in for the base class of the vendor's shell namespace-extension framework (a folder that
// Explorer browses, which the first commit calls AutomationHost); the framework itself is not
// part of these sources. It holds only the members the 005 files call or override: the folder's
// place in the item id tree, reading an item id back into its item, listing the children and
// their columns, and the virtual members the folder's own classes fill in. Several members are
// called under more than one name in the 005 files; each further name forwards to the first.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using App.Interop.Cursors;
using App.NativeMenus;
using ColumnModel;
using ComNativeInterop;
using ComVariantInterop;
using DragDropEvents;
using DragDropWrapper;
using MenuMergeStructs;
using MenuOwnerDraw;
using Shell.Metrics;
using FileSystem;
using Interop.Visibility;
using MenuDrawing;
using MenuRendering;
using Messages;
using Nodes2;
using ShellExtension;
using ObjectEvents;
using OwnerDrawMenu;
using ShellEvents;
using ShellIntegration;
using SizeEvents;
using StateEvents;
using TreeEvents;
using WindowEvents;

namespace zr3ZjXTUhMG6UaR0MoJ
{
    public class AutomationHost : ShellExtension2
    {
        private const short PidlSignature = 31802;

        /// <summary>
        /// The absolute item id list of the folder's root in the shell namespace; set only on the
        /// root folder that Explorer created.
        /// </summary>
        internal byte[] RootPidl;

        /// <summary>
        /// The memory allocator Explorer handed over, if any; item ids are built in task memory
        /// otherwise.
        /// </summary>
        internal ICursorSource Allocator;

        /// <summary>
        /// The shell view that shows this folder while one is open.
        /// </summary>
        internal IShellCallback ShellCallback;

        private IconKind icon;

        /// <summary>
        /// Run by regasm for each folder class: writes the folder's class and namespace keys.
        /// </summary>
        [ComRegisterFunction]
        internal static void RegisterFolder(Type type)
        {
            new ShellExtensionRegistrar(type, ShellExtensionRegistrar.CreateExtensionInfo(type)).Register();
        }

        [ComUnregisterFunction]
        internal static void UnregisterFolder(Type type)
        {
            new ShellExtensionRegistrar(type, ShellExtensionRegistrar.CreateExtensionInfo(type)).Unregister();
        }

        /// <summary>
        /// The absolute item id list of this folder, in new task memory.
        /// </summary>
        public IntPtr GetIdList()
        {
            return GetFullPidl();
        }

        internal IShellCallback GetShellCallback()
        {
            return ShellCallback;
        }

        public void SetIcon(IconKind kind)
        {
            icon = kind;
        }

        public IconKind GetIcon()
        {
            return icon;
        }

        /// <summary>
        /// Reads the first item of an item id list back into the item it was built from: a size,
        /// the signature this framework writes, then the bytes the item wrote. Returns null for an
        /// id that is not one of ours.
        /// </summary>
        public ShellExtension2 FindExtension(IntPtr pidl)
        {
            if (pidl == IntPtr.Zero)
                return null;
            int size = Marshal.ReadInt16(pidl);
            if (size < 4 || Marshal.ReadInt16(pidl, 2) != PidlSignature)
                return null;
            byte[] data = new byte[size - 4];
            Marshal.Copy(pidl + 4, data, 0, data.Length);
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                ShellExtension2 item = DeserializeItem(reader);
                if (item != null)
                    item.SetParent(this);
                return item;
            }
        }

        /// <summary>
        /// The children of this folder of the kinds the request asks for, each with this folder as
        /// its parent.
        /// </summary>
        public IEnumerable GetEnumerator(ObjectEventArgs request)
        {
            ArrayList items = new ArrayList();
            IEnumerable children = EnumerateChildren(request);
            if (children == null)
                return items;
            foreach (object child in children)
            {
                ShellExtension2 item = child as ShellExtension2;
                if (item == null)
                    continue;
                item.SetParent(this);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// The columns of this folder, each placed at its position in the list.
        /// </summary>
        public ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] columns = GetChildren() ?? new ColumnHeader[0];
            for (int index = 0; index < columns.Length; index++)
                columns[index].Position = index;
            return columns;
        }

        public override void WriteItemData(BinaryWriter writer) => SerializeItem(writer);
        public virtual void SerializeItem(BinaryWriter writer) => Write(writer);
        public virtual void Write(BinaryWriter writer) { }

        public virtual ShellExtension2 DeserializeItem(BinaryReader reader) => ReadChild(reader);
        public virtual ShellExtension2 ReadChild(BinaryReader reader) => null;

        public override void PrepareRequest(StateChangedEventArgs e) => WriteShellData(e);
        public virtual void WriteShellData(StateChangedEventArgs e) => WriteNodeInfo(e);
        public virtual void WriteNodeInfo(StateChangedEventArgs e) { }

        public override void PrepareBitmapRequest(SizeChangedEventArgs e) => SetIconHandles(e);
        public virtual void SetIconHandles(SizeChangedEventArgs e) { }

        public override ItemFlags FilterAttributes(ItemFlags flags) => GetItemFlags(flags);
        public virtual ItemFlags GetItemFlags(ItemFlags flags) => GetAttributes(flags);
        public virtual ItemFlags GetAttributes(ItemFlags flags) => ItemFlags.Folder;

        public override bool TryGetItemValue(ref ComVariant value, ColumnHeader column) => TryGetColumnValue(ref value, column);
        public virtual bool TryGetColumnValue(ref ComVariant value, ColumnHeader column) => GetChildVisibility(ref value, column);
        public virtual bool GetChildVisibility(ref ComVariant value, ColumnHeader column) => IsVisibleChild(ref value, column);
        public virtual bool IsVisibleChild(ref ComVariant value, ColumnHeader column) => base.TryGetItemValue(ref value, column);

        public override string GetText() => GetName();
        public virtual string GetName() => GetDisplayName();
        public virtual string GetDisplayName() => string.Empty;

        public override string GetItemName(DisplayMode mode) => GetDisplayName(mode);
        public virtual string GetDisplayName(DisplayMode mode) => GetText();

        public override string GetDisplayText() => GetInfoTip();
        public virtual string GetInfoTip() => GetText();

        public override FindFileData GetContextMenuSource() => GetItemInfo();
        public virtual FindFileData GetItemInfo() => null;

        public virtual ColumnHeader[] GetChildren() => GetColumns();
        public virtual ColumnHeader[] GetColumns() => new ColumnHeader[0];

        public virtual IEnumerable EnumerateChildren(ObjectEventArgs request) => GetChildren(request);
        public virtual IEnumerable GetChildren(ObjectEventArgs request) => new ArrayList();

        public virtual int[] GetColumnIndices() => GetSupportedColumns();
        public virtual int[] GetSupportedColumns() => new int[0];
        public virtual int[] GetSortColumnIndices() => GetSortableColumns();
        public virtual int[] GetSortableColumns() => new int[0];
        public virtual int[] GetGroupColumnIndices() => GetDefaultColumns();
        public virtual int[] GetDefaultColumns() => new int[0];

        public virtual ShellExtension2 CreateChild(WindowEventArgs args) => null;

        public virtual bool Rename(ItemEventArgs args) => false;

        public virtual bool ConfirmDeleteItems(MenuDrawEventArgs args) => false;

        public virtual bool OpenChildItem(MenuDrawEventArgs args) => OpenFile(args);
        public virtual bool OpenFile(MenuDrawEventArgs args) => false;

        public virtual bool HandleDefaultAction(MenuDrawEventArgs args) => false;

        public virtual void ApplyOverlay(NodeEventArgs args) => ShowMenu(args);
        public virtual void ShowMenu(NodeEventArgs args) => HandleAction(args);
        public virtual void HandleAction(NodeEventArgs args) { }

        public virtual void ExportFileDrop(ChildrenEventArgs args) { }

        public virtual void SetDragEffect(DragDropArgs args) { }
        public virtual void SetDropEffect(DragDropArgs args) { }
        public virtual void HandleDrop(DragDropArgs args) { }
        public virtual void DeleteDataItems(DragDropArgs args) { }

        public override void InitializeOptions(MessageEventArgs e) => ReceiveItems(e);
        public virtual void ReceiveItems(MessageEventArgs e) => base.InitializeOptions(e);

        public virtual bool ExistsOnDisk() => true;

        public virtual string GetFullPath() => null;

        public virtual bool HasChildren() => false;

        public virtual void InitializeItem() { }

        public virtual void AttachChildren() { }

        public virtual void InitializeIcon() { }

        /// <summary>
        /// The folder's context menu is built: the folder adds its entries.
        /// </summary>
        public void RaiseQueryMenu(NodeEventArgs e) => ApplyOverlay(e);

        /// <summary>
        /// A command of the folder's context menu was chosen: a verb the folder knows runs its
        /// own action (open, delete), anything else the default action.
        /// </summary>
        public void RaiseInvoke(MenuDrawEventArgs e)
        {
            string verb = e.MenuItem?.Text;
            if (string.Equals(verb, "open", StringComparison.OrdinalIgnoreCase))
                OpenChildItem(e);
            else if (string.Equals(verb, "delete", StringComparison.OrdinalIgnoreCase))
                ConfirmDeleteItems(e);
            else
                HandleDefaultAction(e);
        }

        public event EventHandler<MenuItemDrawArgs> DrawItem;

        public event EventHandler<MenuItemMeasureEventArgs> MeasureItem;

        public event EventHandler<NativeMenuItem> MenuSelect;

        public void RaiseDrawItem(MenuItemDrawArgs e) => DrawItem?.Invoke(this, e);

        public void RaiseMeasureItem(MenuItemMeasureEventArgs e) => MeasureItem?.Invoke(this, e);

        public void RaiseMenuSelect(NativeMenuItem item) => MenuSelect?.Invoke(this, item);

        /// <summary>
        /// The state of the view that shows this folder.
        /// </summary>
        public FolderView ViewState = new FolderView();

        private OwnerDrawMenuHost viewMenu;

        /// <summary>
        /// The folder's entries for the menu the view merges into the browser, built the same
        /// way as its context menu.
        /// </summary>
        internal unsafe void MergeMenu(MenuMergeInfo* menu)
        {
            viewMenu = new OwnerDrawMenuHost(this, null);
            viewMenu.MeasureMenuLayout(menu->Menu, (int)menu->IndexMenu, (int)menu->IdCmdFirst, (int)menu->IdCmdLast, 0);
        }

        /// <summary>
        /// A command of the merged menu, by its offset from the first id, runs like a context
        /// menu command.
        /// </summary>
        public unsafe void OnMenuCommand(int offset)
        {
            if (viewMenu == null)
                return;
            LayoutMetrics info = default(LayoutMetrics);
            info.Size = (uint)sizeof(LayoutMetrics);
            info.Top = (IntPtr)offset;
            info.Columns = 1;
            viewMenu.ReadMenuItemInfo((IntPtr)(&info));
        }

        /// <summary>
        /// The help text of a merged menu command, written into the buffer.
        /// </summary>
        public void OnLinkKeyboardHinting(int offset, IntPtr buffer, int length)
        {
            Marshal.WriteInt16(buffer, 0);
            viewMenu?.CopyItemData((IntPtr)offset, 5, IntPtr.Zero, buffer, length);
        }

        public void HandleMeasureItem(IntPtr lParam, IntPtr wParam) => viewMenu?.HandleMenuMessage(0x002C, wParam, lParam);

        public void HandleDrawItem(IntPtr lParam, IntPtr wParam) => viewMenu?.HandleMenuMessage(0x002B, wParam, lParam);

        /// <summary>
        /// The folder defines no toolbar buttons of its own.
        /// </summary>
        internal int GetToolbarButtonCount() => 0;

        internal void FillToolbarButtons(IntPtr buttons, IntPtr firstId)
        {
        }

        /// <summary>
        /// The items of a data object the view hands out: the folder adds its own formats.
        /// </summary>
        internal void PrepareDataObject(ChildrenEventArgs e) => ExportFileDrop(e);

        /// <summary>
        /// The file descriptors of the items, so they can be dropped as files.
        /// </summary>
        internal void AddFileDescriptors(ComDataObject request, ShellExtension2[] items) => request.PopulateDescriptors(items, string.Empty);

        /// <summary>
        /// IPersistFolder2.GetCurFolder of the view: the absolute item id list of this folder.
        /// </summary>
        internal int GetCurFolder(ref IntPtr pidl)
        {
            pidl = GetIdList();
            return 0;
        }

        /// <summary>
        /// IPersist.GetClassID of the view: the class id of this folder.
        /// </summary>
        internal int GetFolderClassId(out Guid classId)
        {
            classId = GetType().GUID;
            return 0;
        }

        /// <summary>
        /// A drop that ran on its own finished: the folder removes what a move took away.
        /// </summary>
        public void RaiseItemsModifiedEvent(DragDropArgs e) => DeleteDataItems(e);

        /// <summary>
        /// Asks Explorer to show the items of this folder again.
        /// </summary>
        public void RedrawAllRecords() => Refresh();

        /// <summary>
        /// Tells Explorer that the content of this folder changed, so an open view lists it again.
        /// </summary>
        public void Refresh() => OpenItemFolder();
    }
}
