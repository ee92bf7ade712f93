/*
 * Represents one node in a tree of shell items and answers the shell's icon, display-name and
 * thumbnail calls through explicit interface methods, which subclasses shape by overriding the
 * virtual hooks. Each node links upward through ParentLink. Walking that chain builds item ID
 * lists: each node's WriteItemData bytes are packed behind a root list taken from a host. Icon and
 * thumbnail requests come in two steps: a location call builds and stores a request object, and
 * the later extract call reads it, so the location call must come first. The notification methods
 * build ID lists for this node, pass them to SHChangeNotify or the parent's shell callback, and
 * free them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using App.Interop.Cursors;
using App.Interop.Properties;
using zr3ZjXTUhMG6UaR0MoJ;
using ColumnModel;
using ComNativeInterop;
using ComVariantInterop;
using DragDropEvents;
using EnumDefinitions;
using FileSystem;
using Imaging2;
using Interop;
using Interop.BindingContainers;
using Interop.Connections;
using Interop.Legacy;
using Interop.Rendering2;
using Interop.RunningTableContracts;
using Interop.SizeRecords;
using Interop.Visibility;
using Messages;
using NativeMemoryHelpers;
using ResourceStrings;
using Shell.Modes;
using ShellAttributes;
using ShellEvents;
using SizeEvents;
using StateEvents;

namespace ShellIntegration {
    using NativeMethods = Interop.NativeMethods;

    /// <summary>
    /// The parent is assigned back into a ShellExtension2 variable, so hosts are nodes too, and the
    /// chain ends at a node with no parent.
    /// </summary>
    [Guid("7fc15bfb-b668-47e2-807a-2c3e565e2f15")]
    public class ShellExtension2 : IRunningTable, IBindingContainer, ILegacyEnumerator, IRecordSink, IPropertyTable {
        /// <summary>
        /// Written into bytes 2 and 3 of each item ID this class builds, right after the 2-byte
        /// length.
        /// </summary>
        private const short PidlSignature = 31802;
        /// <summary>
        /// Set for every icon kind except StockIcon, so the shell calls the extract method rather
        /// than loading the written location as a file.
        /// </summary>
        private const uint GilNotFilename = 8;
        /// <summary>
        /// Added only in the Resource case of the Unicode location call, telling the shell not to
        /// cache that icon.
        /// </summary>
        private const uint GilDontCache = 16;

        /// <summary>
        /// Upward link used by every path-building and notification method; null marks the top of
        /// the chain.
        /// </summary>
        internal AutomationHost ParentLink;
        /// <summary>
        /// Set by each icon-location call and read by ExtractIcons, so an extract call depends on
        /// an earlier location call on the same node.
        /// </summary>
        private StateChangedEventArgs iconRequest;
        /// <summary>
        /// Set by InvokeRequest and consumed by ExtractBitmap; holds the size, colour depth and
        /// quality requested for the thumbnail.
        /// </summary>
        private ImageEventArgs previewRequest;

        protected internal ShellExtension2() {
        }

        #region Parent and Pidl Methods

        public AutomationHost GetParent() {
            return ParentLink;
        }

        public void SetParent(AutomationHost parent) {
            ParentLink = parent;
        }

        /// <summary>
        /// Climbs to the topmost node and returns it only when it is a host carrying a root ID
        /// list; a chain that ends in a plain node, or in a host whose RootPidl is null, gives
        /// null.
        /// </summary>
        public AutomationHost GetRootParent() {
            ShellExtension2 node = this;
            while (node.GetParent() != null) {
                node = node.GetParent();
            }
            AutomationHost root = node as AutomationHost;
            if (root == null)
                return null;
            if (root.RootPidl == null)
                return null;
            return root;
        }

        /// <summary>
        /// Passing null walks the whole chain, so the result is this node's path from the top
        /// host's root list down to itself.
        /// </summary>
        internal IntPtr GetAbsolutePidl() {
            return BuildPidlRelativeTo(null);
        }

        public IntPtr GetItemPidl() {
            return CreateItemPidl();
        }

        public IntPtr GetFullPidl() {
            return GetAbsolutePidl();
        }

        /// <summary>
        /// With a parent allocator the work goes to CreatePidlWithAllocator; otherwise it builds a
        /// single-item list in task memory that the caller must free, returning IntPtr.Zero if
        /// writing or allocation throws.
        /// </summary>
        internal IntPtr CreateItemPidl() {
            if (ParentLink != null && ParentLink.Allocator != null) {
                return CreatePidlWithAllocator(ParentLink.Allocator);
            }
            BinaryWriter writer = null;
            IntPtr pidlPtr = IntPtr.Zero;
            try {
                MemoryStream stream = new MemoryStream(200);
                writer = new BinaryWriter(stream);
                WriteItemData(writer);

                int dataSize = (int)stream.Length;
                // Rounds the data up to a multiple of 4: for 10 bytes of data the padding is 2,
                // the block is 6 + 10 + 2 = 18 bytes, the length field holds 16, and the 2-byte
                // zero terminator starts at offset 16.
                int padding = dataSize % 4;
                if (padding != 0)
                    padding = 4 - (dataSize % 4);
                pidlPtr = Marshal.AllocCoTaskMem(6 + dataSize + padding);
                // The length counts itself, the signature, the data and the padding, but not the
                // terminator.
                Marshal.WriteInt16(pidlPtr, (short)(dataSize + 4 + padding));
                Marshal.WriteInt16(pidlPtr, 2, PidlSignature);
                Marshal.Copy(stream.GetBuffer(), 0, NativeMethods.AddOffset(pidlPtr, 4), dataSize);
                // Two zero bytes after the item end the list.
                Marshal.WriteInt16(pidlPtr, dataSize + 4 + padding, 0);
                return pidlPtr;
            }
            catch {
                return IntPtr.Zero;
            }
            finally {
                if (writer != null) {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Same layout as CreateItemPidl, but the block comes from the allocator and the item is
        /// written starting 4 bytes into it, with no terminator written here; the returned pointer
        /// is the start of the block.
        /// </summary>
        internal IntPtr CreatePidlWithAllocator(ICursorSource allocator) {
            BinaryWriter writer = null;
            try {
                MemoryStream stream = new MemoryStream(200);
                writer = new BinaryWriter(stream);
                WriteItemData(writer);

                int dataSize = (int)stream.Length;
                int padding = dataSize % 4;
                if (padding != 0)
                    padding = 4 - (dataSize % 4);
                IntPtr pidlPtr = allocator.GetItem(4 + dataSize + padding);
                IntPtr dataPtr = NativeMethods.AddOffset(pidlPtr, 4);
                Marshal.WriteInt16(dataPtr, (short)(dataSize + 4 + padding));
                Marshal.WriteInt16(dataPtr, 2, PidlSignature);
                Marshal.Copy(stream.GetBuffer(), 0, NativeMethods.AddOffset(dataPtr, 4), dataSize);
                return pidlPtr;
            }
            catch {
                return IntPtr.Zero;
            }
            finally {
                if (writer != null) {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Subclasses write the bytes that identify this node; the base writes nothing, which gives
        /// a 4-byte item holding only the length and signature.
        /// </summary>
        public virtual void WriteItemData(BinaryWriter writer) {
        }

        /// <summary>
        /// Walks from this node up to, but not including, ancestor, collecting one item per plain
        /// node; a host with RootPidl gives its root bytes instead of an item, and a higher such
        /// host overwrites a lower one. Nodes are met leaf-first, so the stack reverses them: for
        /// leaf C under B under host A, C then B are pushed, popped as B, C, and joined as A's root
        /// + B + C.
        /// </summary>
        internal IntPtr BuildPidlRelativeTo(ShellExtension2 ancestor) {
            Stack<IntPtr> pidls = new Stack<IntPtr>(5);
            byte[] rootPidl = null;
            for (ShellExtension2 node = this; node != ancestor; node = node.GetParent()) {
                AutomationHost host = node as AutomationHost;
                if (host != null && host.RootPidl != null) {
                    rootPidl = host.RootPidl;
                }
                else {
                    pidls.Push(node.CreateItemPidl());
                }
            }
            // Nothing to join, for example when ancestor is this node, gives IntPtr.Zero.
            if (rootPidl == null && pidls.Count == 0)
                return IntPtr.Zero;

            IntPtr[] items = null;
            int count = pidls.Count;
            if (count > 0) {
                items = new IntPtr[count];
                for (int index = 0; index < count; index++) {
                    items[index] = pidls.Pop();
                }
            }
            return NativeMemory.ConcatenateBuffers(rootPidl, items);
        }

        /// <summary>
        /// True for hosts only; a plain node is never a root, even without a parent.
        /// </summary>
        internal bool IsRootNode() {
            return this is AutomationHost;
        }

        #endregion

        #region IExtractIcon Members

        /// <summary>
        /// Unicode location call: builds a request from the shell's flags, lets PrepareRequest fill
        /// it, and writes a location and index chosen by the request kind; returning 1 for an unset
        /// kind, an empty stock path or an exception leaves the shell to use its default icon.
        /// </summary>
        int IRunningTable.Connect(uint flags, IntPtr iconFile, int maxChars, out int iconIndex, out uint resultFlags) {
            iconIndex = 0;
            resultFlags = 0;
            try {
                iconRequest = new StateChangedEventArgs((CommandContext)flags);
                PrepareRequest(iconRequest);
                if (iconRequest.GetChangeKind() == StateFlags.None)
                    return 1;
                switch (iconRequest.GetChangeKind()) {
                    // Stock icon: the status text is a file path and the error code the index, so
                    // the shell loads it itself.
                    case StateFlags.StockIcon:
                        if (iconRequest.GetStatusText() == string.Empty)
                            return 1;
                        iconIndex = iconRequest.GetErrorCode();
                        NativeMethods.WriteUnicodeString(iconRequest.GetStatusText(), iconFile, (uint)maxChars);
                        break;
                    case StateFlags.Resource:
                        resultFlags = GilNotFilename;
                        resultFlags |= GilDontCache;
                        iconIndex = iconRequest.GetErrorCode();
                        NativeMethods.WriteUnicodeString(iconRequest.GetStatusText(), iconFile, (uint)maxChars);
                        break;
                    // Embedded resource: the resource name is written as the location, and
                    // ExtractIcons later loads it from this assembly.
                    case StateFlags.EmbeddedResource:
                        resultFlags = GilNotFilename;
                        iconIndex = 0;
                        NativeMethods.WriteUnicodeString(iconRequest.GetStatusText(), iconFile, (uint)maxChars);
                        break;
                    // The index comes from the request and the location from a lookup string.
                    case StateFlags.ModuleIndex:
                        resultFlags = GilNotFilename;
                        iconIndex = iconRequest.GetErrorCode();
                        NativeMethods.WriteUnicodeString(StringLookup.Get(37524), iconFile, (uint)maxChars);
                        break;
                    // The index comes from looking up the icon of the path in the status text; the
                    // low bit of the shell's flags selects 2 instead of 0 for that lookup.
                    case StateFlags.ModuleFile:
                        resultFlags = GilNotFilename;
                        iconIndex = NativeMethods.GetIconIndex(iconRequest.GetStatusText(), (flags & 1u) != 0 ? 2u : 0u);
                        NativeMethods.WriteUnicodeString(StringLookup.Get(37524), iconFile, (uint)maxChars);
                        break;
                }
            }
            catch {
                return 1;
            }
            return 0;
        }

        int IRunningTable.Disconnect(IntPtr file, uint index, ref IntPtr largeIcon, ref IntPtr smallIcon, uint iconSize) {
            return ExtractIcons(ref largeIcon, ref smallIcon, iconSize);
        }

        /// <summary>
        /// ANSI twin of the Unicode location call with the same mapping, except that Resource omits
        /// GilDontCache and EmbeddedResource reports index 1.
        /// </summary>
        int IBindingContainer.Connect(uint flags, IntPtr iconFile, int maxChars, out int iconIndex, out uint resultFlags) {
            iconIndex = 0;
            resultFlags = 0;
            try {
                iconRequest = new StateChangedEventArgs((CommandContext)flags);
                PrepareRequest(iconRequest);
                if (iconRequest.GetChangeKind() == StateFlags.None)
                    return 1;
                switch (iconRequest.GetChangeKind()) {
                    case StateFlags.StockIcon:
                        if (iconRequest.GetStatusText() == string.Empty)
                            return 1;
                        iconIndex = iconRequest.GetErrorCode();
                        NativeMethods.WriteAnsiString(iconRequest.GetStatusText(), iconFile, (uint)maxChars);
                        break;
                    case StateFlags.Resource:
                        resultFlags = GilNotFilename;
                        iconIndex = iconRequest.GetErrorCode();
                        NativeMethods.WriteAnsiString(iconRequest.GetStatusText(), iconFile, (uint)maxChars);
                        break;
                    case StateFlags.EmbeddedResource:
                        resultFlags = GilNotFilename;
                        iconIndex = 1;
                        NativeMethods.WriteAnsiString(iconRequest.GetStatusText(), iconFile, (uint)maxChars);
                        break;
                    case StateFlags.ModuleIndex:
                        resultFlags = GilNotFilename;
                        iconIndex = iconRequest.GetErrorCode();
                        NativeMethods.WriteAnsiString(StringLookup.Get(37524), iconFile, (uint)maxChars);
                        break;
                    case StateFlags.ModuleFile:
                        resultFlags = GilNotFilename;
                        iconIndex = NativeMethods.GetIconIndex(iconRequest.GetStatusText(), (flags & 1u) != 0 ? 2u : 0u);
                        NativeMethods.WriteAnsiString(StringLookup.Get(37524), iconFile, (uint)maxChars);
                        break;
                }
            }
            catch {
                return 1;
            }
            return 0;
        }

        int IBindingContainer.Disconnect(IntPtr file, uint index, ref IntPtr largeIcon, ref IntPtr smallIcon, uint iconSize) {
            return ExtractIcons(ref largeIcon, ref smallIcon, iconSize);
        }

        /// <summary>
        /// Shared extract step for both icon interfaces; it reads iconRequest from the earlier
        /// location call, so without one the null access is caught and ErrFail is returned.
        /// </summary>
        private int ExtractIcons(ref IntPtr largeIcon, ref IntPtr smallIcon, uint iconSize) {
            try {
                if (iconRequest.changeKind == StateFlags.StockIcon)
                    return 1; // Explorer won't try to extract an icon we specified as stock
                if (iconRequest.changeKind == StateFlags.EmbeddedResource) {
                    largeIcon = smallIcon = IntPtr.Zero;
                    // The size argument packs the small size in the high word and the large size
                    // in the low word, so 0x00100020 gives small 16 and large 32.
                    int smallSize = (int)NativeMethods.HiWord(iconSize);
                    int largeSize = (int)NativeMethods.LoWord(iconSize);
                    int stripIndex = iconRequest.GetStatusText().IndexOf(',');
                    Icon origIcon = null;
                    // Without a comma, the status text is a manifest resource name. With one, it
                    // is "base,name" for a ResourceManager, and ".Resources" is removed from the
                    // base: "App.Properties.Resources,Folder" looks up Folder under base
                    // "App.Properties".
                    if (stripIndex == -1) {
                        Stream stream = GetType().Assembly.GetManifestResourceStream(iconRequest.GetStatusText());
                        if (stream != null) {
                            origIcon = new Icon(stream);
                            stream.Close();
                        }
                    }
                    else {
                        string resMan = iconRequest.GetStatusText().Substring(0, stripIndex).Replace(".Resources", "");
                        string resName = iconRequest.GetStatusText().Substring(stripIndex + 1);
                        ResourceManager manager = new ResourceManager(resMan, GetType().Assembly);
                        origIcon = manager.GetObject(resName) as Icon;
                        manager.ReleaseAllResources();
                    }
                    // A missing resource returns 1 and leaves both handles zero.
                    if (origIcon == null)
                        return 1;
                    largeIcon = NativeMethods.CopyImageHandle(origIcon.Handle, largeSize, largeSize);
                    // The small icon is a resized copy, copied at its own size (0, 0); both
                    // temporary icons are disposed once their handles are copied.
                    Icon smallImg = new Icon(origIcon, new Size(smallSize, smallSize));
                    smallIcon = NativeMethods.CopyImageHandle(smallImg.Handle, 0, 0);
                    smallImg.Dispose();
                    origIcon.Dispose();
                }
                else {
                    // Other kinds ask the subclass for bitmaps, with width from the high word and
                    // height from the low word. The current handle becomes the large icon and the
                    // previous one the small icon; zero handles stay zero and success is still
                    // returned.
                    largeIcon = smallIcon = IntPtr.Zero;
                    uint width = NativeMethods.HiWord(iconSize);
                    int height = (int)NativeMethods.LoWord(iconSize);
                    SizeChangedEventArgs sz = new SizeChangedEventArgs((int)width, height);
                    PrepareBitmapRequest(sz);
                    if (sz.GetCurrentHandle() != IntPtr.Zero)
                        largeIcon = sz.GetCurrentHandle();
                    if (sz.GetPreviousHandle() != IntPtr.Zero)
                        smallIcon = sz.GetPreviousHandle();
                }
            }
            catch {
                return NativeMethods.ErrFail;
            }
            return 0;
        }

        unsafe int ILegacyEnumerator.Fetch(uint flags, IntPtr* name) {
            return FetchDisplayText(flags, name);
        }

        /// <summary>
        /// Writes the display text into a task-memory string that the caller frees; null or empty
        /// text returns success with a zero pointer.
        /// </summary>
        private unsafe int FetchDisplayText(uint flags, IntPtr* name) {
            try {
                *name = IntPtr.Zero;
                string text = GetDisplayText();
                if (text == null || text == string.Empty)
                    return 0;
                *name = Marshal.StringToCoTaskMemUni(text);
            }
            catch {
                return 1;
            }
            return 0;
        }

        unsafe int ILegacyEnumerator.Skip(uint* count) {
            return SkipItems(count);
        }

        /// <summary>
        /// Always reports a count of zero and returns the not-implemented code.
        /// </summary>
        private unsafe int SkipItems(uint* count) {
            *count = 0;
            return NativeMethods.ErrNotImplemented;
        }

        #endregion

        #region IExtractImage Members

        /// <summary>
        /// Location step for thumbnails: stores the request for ExtractBitmap, writes its caption
        /// as the path, and sets flag bit 2 only when GetRunMode is not None; a null caption fails
        /// before any flag is touched.
        /// </summary>
        private int InvokeRequest(IntPtr pathBuffer, uint pathSize, IntPtr priority, ref SizeRecord size, int colorDepth, ref int flags) {
            try {
                if (!priority.Equals(IntPtr.Zero))
                    Marshal.WriteInt32(priority, int.MaxValue); // Tell Explorer to ignore this hit

                previewRequest = new ImageEventArgs(size.Width, size.Height, colorDepth, (RenderQuality)flags);
                if (previewRequest.GetCaption() == null)
                    return NativeMethods.ErrFail;
                NativeMethods.WriteUnicodeString(previewRequest.GetCaption(), pathBuffer, pathSize);
                if (GetRunMode() == StatusKind.None)
                    flags &= ~2;
                else
                    flags |= 2;
            }
            catch {
                return 1;
            }
            return 0;
        }

        int IRecordSink.Invoke(IntPtr pathBuffer, uint pathSize, IntPtr priority, ref SizeRecord size, int colorDepth, ref int flags) {
            return InvokeRequest(pathBuffer, pathSize, priority, ref size, colorDepth, ref flags);
        }

        int IPropertyTable.Invoke(IntPtr pathBuffer, uint pathSize, IntPtr priority, ref SizeRecord size, int colorDepth, ref int flags) {
            return InvokeRequest(pathBuffer, pathSize, priority, ref size, colorDepth, ref flags);
        }

        /// <summary>
        /// Extract step for thumbnails, which needs the request stored by InvokeRequest.
        /// OnRenderComplete lets the subclass supply either a ready handle, used as is, or an
        /// Image, which is converted to a new GDI bitmap and then disposed; the handle written to
        /// bitmapOut passes to the caller.
        /// </summary>
        private int ExtractBitmap(IntPtr bitmapOut) {
            try {
                OnRenderComplete(previewRequest);
                IntPtr hBmp = IntPtr.Zero;
                if (previewRequest.Handle != IntPtr.Zero) {
                    hBmp = previewRequest.Handle;
                }
                else {
                    if (previewRequest.GetImage() == null)
                        return NativeMethods.ErrFail;
                    hBmp = previewRequest.Image.GetHbitmap();
                    previewRequest.Image.Dispose();
                }
                Marshal.WriteIntPtr(bitmapOut, hBmp);
            }
            catch {
                return NativeMethods.ErrFail;
            }
            return 0;
        }

        int IRecordSink.Release(IntPtr bitmapOut) {
            return ExtractBitmap(bitmapOut);
        }

        int IPropertyTable.Release(IntPtr bitmapOut) {
            return ExtractBitmap(bitmapOut);
        }

        /// <summary>
        /// Reports the stamp as a FILETIME: GetCurrentTime when GetRunMode is not None, otherwise
        /// the current time, so a base node's stamp changes on every call.
        /// </summary>
        int IPropertyTable.GetSize(ref long dateStamp) {
            try {
                dateStamp = (GetRunMode() != StatusKind.None ? GetCurrentTime() : DateTime.Now).ToFileTime();
            }
            catch {
                return 1;
            }
            return 0;
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// The hooks below give neutral defaults; subclasses override them to supply icons,
        /// thumbnails, text and ordering.
        /// </summary>
        public virtual DateTime GetCurrentTime() {
            return DateTime.Now;
        }

        public virtual StatusKind GetRunMode() {
            return StatusKind.None;
        }

        public virtual void PrepareRequest(StateChangedEventArgs e) {
        }

        public virtual void PrepareBitmapRequest(SizeChangedEventArgs e) {
        }

        public virtual void OnItemActionStart(DragDropArgs e) {
        }

        public virtual void OnComplete(EventArgs e) {
        }

        public virtual void OnItemActionEnd(DragDropArgs e) {
        }

        public virtual void OnItemChanged(DragDropArgs e) {
        }

        public virtual FindFileData GetContextMenuSource() {
            return null;
        }

        /// <summary>
        /// Orders items for a column. A node of exactly this base type sorts after any host, and a
        /// derived node sorts before a base-type node; otherwise the values from TryGetItemValue
        /// are compared.
        /// </summary>
        public virtual int CompareItems(ShellExtension2 other, ColumnHeader column) {
            if (GetType().Equals(typeof(ShellExtension2))) {
                if (other is AutomationHost)
                    return 1;
            }
            else if (other.GetType().Equals(typeof(ShellExtension2))) {
                return -1;
            }
            int result = 0;
            // Both variants start as VT_EMPTY, so the finally block can clear them even when
            // neither is filled.
            ComVariant left = default(ComVariant);
            left.VarType = OleAutomation.VarEnum.VT_EMPTY;
            ComVariant right = default(ComVariant);
            right.VarType = OleAutomation.VarEnum.VT_EMPTY;
            try {
                // If either value is missing, the result stays 0 (equal); the right value is not
                // fetched when the left one is missing.
                if (TryGetItemValue(ref left, column) && other.TryGetItemValue(ref right, column)) {
                    result = NativeMethods.VarCmp(ref left, ref right, 1024u, 0u);
                    // Shifts a non-negative comparison result down by one, so 0, 1 and 2 become
                    // -1, 0 and 1; a negative result is returned unchanged.
                    if (result >= 0)
                        return result - 1;
                }
                return result;
            }
            finally {
                NativeMethods.VariantClear(ref left);
                NativeMethods.VariantClear(ref right);
            }
        }

        public virtual bool IsMultiSelectAllowed() {
            return true;
        }

        public virtual ItemFlags FilterAttributes(ItemFlags flags) {
            return ItemFlags.None;
        }

        public virtual Stream GetPreviewStream() {
            return null;
        }

        public virtual bool IsAllowedFormat(ItemEventArgs e) {
            return false;
        }

        public virtual object GetItemValue(ColumnHeader column) {
            return GetText();
        }

        /// <summary>
        /// Stores GetItemValue's ToString as a string variant; null leaves value untouched and
        /// returns false.
        /// </summary>
        public virtual bool TryGetItemValue(ref ComVariant value, ColumnHeader column) {
            object res = GetItemValue(column);
            if (res != null) {
                value.SetString(res.ToString());
                return true;
            }
            return false;
        }

        public virtual string GetDisplayText() {
            return GetText();
        }

        public virtual void InitializeOptions(MessageEventArgs e) {
            e.SetSeverity(Interop.States.StateFlags.None);
        }

        /// <summary>
        /// The base text is empty, so GetDisplayText, GetItemName and GetItemValue all yield an
        /// empty string unless overridden, and FetchDisplayText then returns no name.
        /// </summary>
        public virtual string GetText() {
            return string.Empty;
        }

        public virtual string GetItemName(DisplayMode mode) {
            return GetText();
        }

        public virtual int[] GetMenuIds() {
            return new int[0];
        }

        public virtual int[] GetSubMenuIds() {
            return new int[0];
        }

        public virtual int[] GetIconIds() {
            return new int[0];
        }

        /// <summary>
        /// Unlike the other id lists, this one holds a single entry, 0.
        /// </summary>
        public virtual int[] GetDefaultIds() {
            return new int[1];
        }

        public virtual void OnRenderComplete(ImageEventArgs e) {
        }

        #endregion

        #region Shell Notifications

        /// <summary>
        /// Tells the shell the item at the full path was removed: RemoveDirectory for hosts and
        /// Delete for other nodes. Failures are swallowed, and the path is freed either way.
        /// </summary>
        public void OpenItem() {
            IntPtr pidl = IntPtr.Zero;
            try {
                pidl = GetAbsolutePidl();
                NativeMethods.SHChangeNotify(
                    this is AutomationHost ? ShellNotifications.ShellChangeEvent.RemoveDirectory : ShellNotifications.ShellChangeEvent.Delete,
                    ShellNotificationFlags.ShellChangeEvent.Flush, pidl, IntPtr.Zero);
            }
            catch {
            }
            finally {
                if (pidl != IntPtr.Zero)
                    NativeMemory.FreeBuffer(pidl);
            }
        }

        /// <summary>
        /// Sends this node's single-item ID with value 3 to the parent's shell callback, then frees
        /// the ID and releases the callback; nothing happens without a parent or callback.
        /// </summary>
        public void ApplyDefaultAttributes() {
            if (ParentLink != null) {
                IShellCallback callback = ParentLink.GetShellCallback();
                if (callback != null) {
                    IntPtr pidl = CreateItemPidl();
                    callback.Attach(pidl, 3u);
                    NativeMemory.FreeBuffer(pidl);
                    Marshal.ReleaseComObject(callback);
                }
            }
        }

        /// <summary>
        /// Same as ApplyDefaultAttributes, with the caller's attribute flags in place of 3.
        /// </summary>
        public void ApplyAttributes(AttributeFlags attributes) {
            if (ParentLink != null) {
                IShellCallback callback = ParentLink.GetShellCallback();
                if (callback != null) {
                    IntPtr pidl = CreateItemPidl();
                    callback.Attach(pidl, (uint)attributes);
                    NativeMemory.FreeBuffer(pidl);
                    Marshal.ReleaseComObject(callback);
                }
            }
        }

        /// <summary>
        /// Tells the shell the item at the full path was updated, with the Flush flag; failures are
        /// swallowed and the path is freed.
        /// </summary>
        public void OpenItemFolder() {
            IntPtr pidl = IntPtr.Zero;
            try {
                pidl = GetAbsolutePidl();
                NativeMethods.SHChangeNotify(ShellNotifications.ShellChangeEvent.UpdateItem,
                    ShellNotificationFlags.ShellChangeEvent.Flush, pidl, IntPtr.Zero);
            }
            catch {
            }
            finally {
                if (pidl != IntPtr.Zero)
                    NativeMemory.FreeBuffer(pidl);
            }
        }

        #endregion
    }
}
