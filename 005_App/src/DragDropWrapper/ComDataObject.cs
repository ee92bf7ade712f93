/*
 * Wraps a Windows Forms data object so it can be handed to native callers through the
 * IDataExchange interface and, when built around such a COM source, read drop-effect values from
 * it and write them back. A request for file-descriptor data flattens the child items into
 * parallel descriptor and item lists, recursing into folders. A file-contents request by index
 * then serves that item's preview stream through a stream adapter, which is kept so it can be
 * closed later. Other formats come from the inner data object and are packed into global memory by
 * format-specific handlers. Drop-effect values that arrive as incoming data update the effect
 * fields and, while the operation state is 0, restart a one-shot 500 ms timer whose expiry closes
 * the adapters and raises an items-modified event on the drop target.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Timers;
using ComStreams;
using Clipboard;
using DragDropEvents;
using FileSystem;
using Files;
using Interop;
using Interop.Counters;
using Interop.DataTransfer;
using Interop.Formats;
using Interop.Visibility;
using ObjectEvents;
using ShellIntegration;
using ShellItemStructs;
using NativeInterop;
using StorageStreamInterop;
using zr3ZjXTUhMG6UaR0MoJ;
using ComTypes = System.Runtime.InteropServices.ComTypes;

using Cursor = Interop.Buffers.Cursor;
using Timer = System.Timers.Timer;

namespace DragDropWrapper
{
	using NativeMethods = Interop.NativeMethods;

	/// <summary>
	/// コンテキストメニューのドラッグアンドドロップ処理のためのデータオブジェクトに使われるクラスです。
	/// </summary>
	public class ComDataObject : IDataObject, IDataExchange, ICounter
	{
		/// <summary>
		/// Backing store for every IDataObject member, which all forward here, and for incoming
		/// data accepted by DuplicateIf.
		/// </summary>
		internal IDataObject InnerData;

		/// <summary>
		/// Non-null only with the IDataExchange constructor; when set, the effect setters push
		/// values to it and GetDragEffect reads from it instead of from InnerData.
		/// </summary>
		internal IDataExchange ComSource;

		/// <summary>
		/// Enumerated lazily, and only once, the first time file-descriptor data is requested.
		/// </summary>
		internal ShellExtension2[] ChildItems;

		/// <summary>
		/// Receives the items-modified event when the drop timer expires, so it must be set before
		/// any effect data can start the timer.
		/// </summary>
		internal AutomationHost DropTarget;

		/// <summary>
		/// Medium bits this object accepts; TestAnyFlag passes a request if any one of these bits
		/// is set.
		/// </summary>
		static readonly int[] SUPPORTED_TYMEDS =
		{
			1, 4, 64, 32, 16 /* TYMED_HGLOBAL, TYMED_ISTREAM, TYMED_ENHMF, TYMED_MFPICT, TYMED_GDI */
		};

		/// <summary>
		/// Written ahead of BinaryFormatter output in DataSerializableHandler so the serialized
		/// payload carries a fixed 16-byte prefix.
		/// </summary>
		internal static readonly byte[] SerializationHeader = new Guid(
			"B90B0B67-B6EF-49cf-B6D8-2303AF39A73F").ToByteArray();

		/// <summary>
		/// Data stored under this format name is expected to be a string array, and only its first
		/// element is written out.
		/// </summary>
		internal static readonly string FileNameFormat = "UniformResourceLocator";
		/// <summary>
		/// Same as the format above, but the first element is written as UTF-16 instead of in the
		/// ANSI code page.
		/// </summary>
		internal static readonly string UnicodeFileNameFormat = "FileNameMapW";

		/// <summary>
		/// Once true, later descriptor requests reuse the lists built the first time, even if
		/// ChildItems has changed since.
		/// </summary>
		bool m_IsEnumerated = false;

		/// <summary>
		/// Descriptors and items are added in pairs, so index i in m_FileDescriptors describes the
		/// item at index i in m_FileDataObjects, which is the index file-contents requests use.
		/// </summary>
		ArrayList m_FileDescriptors = new ArrayList(10);
		ArrayList m_FileDataObjects = new ArrayList(10);
		/// <summary>
		/// Adapters handed out for file-contents requests; kept here so ReleaseComStreams can close
		/// them.
		/// </summary>
		ArrayList m_FileStreams = new ArrayList(10);

		/// <summary>
		/// uint.MaxValue means the value has not been set; every constructor starts all five effect
		/// fields there.
		/// </summary>
		internal uint PreferredEffect;
		internal uint LogicalEffect;
		internal uint PerformedEffect;
		internal uint DragEffect;
		internal uint PendingEffect;

		/// <summary>
		/// Every constructor sets this to true; IsMoveOperation picks its rule by it.
		/// </summary>
		internal bool IsShellSource;

		/// <summary>
		/// Created on first use by StartDropTimer and disposed and cleared when it fires.
		/// </summary>
		internal Timer DropTimer;

		/// <summary>
		/// Starts at -1; ICounter.Increment stores the caller's value and SetAsyncFlag maps true to
		/// -1 and false to 0.
		/// </summary>
		internal int AsyncMode;

		/// <summary>
		/// The field default is 0, so effect writes start the drop timer until ICounter.SetSource
		/// sets it to -1; ICounter.Configure sets it back to 0.
		/// </summary>
		internal int OperationState;


		/// <summary>
		/// 通知ビューにより期待された、データを宛てたフォルダを取得します。
		/// </summary>
		public AutomationHost GetDropTarget()
		{
			return DropTarget;
		}


		/// <summary>
		/// 含んでいるファイルやフォルダが列挙されたシェルオブジェクトのコレクションを取得します。
		/// </summary>
		public ShellExtension2[] Children
		{
			get { return ChildItems; }
		}

		/// <summary>
		/// With a COM source, the value is refreshed from it first; if the source cannot supply it,
		/// GetSourceData returns -1, which casts to uint.MaxValue, the same value as unset.
		/// </summary>
		public DragDropEffects GetDragEffect()
		{
			if (ComSource != null) {
				DragEffect = (uint)GetDropData(NativeMethods.CFSTR_PREFERREDDROPEFFECT);
			}
			return (DragDropEffects)(int)DragEffect;
		}

		/// <summary>
		/// Stores the value only locally and in InnerData as a 4-byte little-endian block; it never
		/// writes to ComSource.
		/// </summary>
		public void SetDragEffect(DragDropEffects value)
		{
			DragEffect = (uint)value;

			byte[] bytes = new byte[4];
			NativeMethods.WriteInt32(bytes, 0, (int)value);
			this.SetData(NativeMethods.CFSTR_PREFERREDDROPEFFECT, bytes);
		}

		public DragDropEffects GetPreferredEffect()
		{
			return (DragDropEffects)(int)PreferredEffect;
		}

		/// <summary>
		/// The preferred effect travels under the performed-drop-effect format, and DuplicateIf
		/// maps that format back to PreferredEffect, so both directions stay consistent.
		/// </summary>
		public void SetPreferredEffect(DragDropEffects value)
		{
			this.PreferredEffect = (uint)value;

			if (ComSource != null) {
				ExecuteSetData(NativeMethods.CFSTR_PERFORMEDDROPEFFECT, (int)value);
			} else {
				byte[] bytes = new byte[4];
				NativeMethods.WriteInt32(bytes, 0, (int)value);
				this.SetData(NativeMethods.CFSTR_PERFORMEDDROPEFFECT, bytes);
			}
		}

		public DragDropEffects GetPerformedEffect()
		{
			return (DragDropEffects)(int)PerformedEffect;
		}

		/// <summary>
		/// The performed effect travels under the async-operation format, which DuplicateIf maps
		/// back to PerformedEffect.
		/// </summary>
		public void SetPerformedEffect(DragDropEffects value)
		{
			this.PerformedEffect = (uint)value;

			if (ComSource != null) {
				ExecuteSetData(NativeMethods.CFSTR_ASYNCOPERATIONEXECUTING, (int)value);
			} else {
				byte[] bytes = new byte[4];
				NativeMethods.WriteInt32(bytes, 0, (int)value);
				this.SetData(NativeMethods.CFSTR_ASYNCOPERATIONEXECUTING, bytes);
			}
		}

		public DragDropEffects GetLogicalEffect()
		{
			return (DragDropEffects)(int)LogicalEffect;
		}

		/// <summary>
		/// With a COM source, the value goes to the source as a 4-byte global block; without one,
		/// it is stored in InnerData as a byte array.
		/// </summary>
		public void SetLogicalEffect(DragDropEffects value)
		{
			LogicalEffect = (uint)value;

			if (ComSource != null) {
				ExecuteSetData(NativeMethods.CFSTR_LOGICALPERFORMEDDROPEFFECT, (int)value);
			} else {
				byte[] bytes = new byte[4];
				NativeMethods.WriteInt32(bytes, 0, (int)value);
				this.SetData(NativeMethods.CFSTR_LOGICALPERFORMEDDROPEFFECT, bytes);
			}
		}

		/// <summary>
		/// データオブジェクトの持つ、代理元CLSIDを取得します。
		/// </summary>
		public Guid TargetCLSID
		{
			// Returns Guid.Empty when InnerData has nothing under the format or holds something
			// other than a byte array.
			get
			{
				byte[] bytes = InnerData.GetData(NativeMethods.CFSTR_TARGETCLSID) as byte[];
				if (bytes != null)
					return new Guid(bytes);
				else
					return Guid.Empty;
			}
		}


		/// <summary>
		/// Starts with an empty Windows Forms DataObject and no COM source, so effect setters write
		/// only to InnerData.
		/// </summary>
		internal ComDataObject()
		{
			PreferredEffect = uint.MaxValue;
			LogicalEffect = uint.MaxValue;
			PerformedEffect = uint.MaxValue;
			DragEffect = uint.MaxValue;
			PendingEffect = uint.MaxValue;
			AsyncMode = -1;

			InnerData = new System.Windows.Forms.DataObject();
			ComSource = null;
			IsShellSource = true;
		}

		/// <summary>
		/// Wraps a caller-supplied data object directly, without a COM source.
		/// </summary>
		internal ComDataObject(IDataObject wrapper)
		{
			PreferredEffect = uint.MaxValue;
			LogicalEffect = uint.MaxValue;
			PerformedEffect = uint.MaxValue;
			DragEffect = uint.MaxValue;
			PendingEffect = uint.MaxValue;
			AsyncMode = -1;

			InnerData = wrapper;
			ComSource = null;
			IsShellSource = true;
		}

		/// <summary>
		/// Runs the parameterless constructor first for the field defaults, then replaces its empty
		/// InnerData with one built over the COM source.
		/// </summary>
		internal ComDataObject(IDataExchange dataObject) : this()
		{
			InnerData = new System.Windows.Forms.DataObject((object)dataObject);
			ComSource = dataObject;
			IsShellSource = true;
		}

		/// <summary>
		/// The timer is one-shot (AutoReset false); stopping before starting restarts the full 500
		/// ms countdown, so a burst of effect writes fires the event only once, 500 ms after the
		/// last write.
		/// </summary>
		internal void StartDropTimer()
		{
			if (DropTimer == null) {
				DropTimer = new Timer(500);
				DropTimer.AutoReset = false;
				DropTimer.Elapsed += new ElapsedEventHandler(OnDropTimerElapsed);
			}
			DropTimer.Stop();
			DropTimer.Start();
		}

		/// <summary>
		/// Runs on a thread-pool thread from System.Timers.Timer, not on the thread that started
		/// the timer.
		/// </summary>
		internal void OnDropTimerElapsed(object sender, ElapsedEventArgs e)
		{
			if (DropTimer != null) {
				DropTimer.Stop();
				DropTimer.Dispose();
				DropTimer = null;
			}

			// Adapters are closed only after the timer is cleared, and the list is kept rather
			// than emptied.
			ReleaseComStreams();

			DragDropArgs eventArgs = new DragDropArgs(
				this, 0, 0, 0, (DragDropEffects)(int)PendingEffect, DragDropEffects.None);
			DropTarget.RaiseItemsModifiedEvent(eventArgs);
		}


		/// <summary>
		/// Example: a medium of 13 (1|4|8) passes because bit 1 is supported, while 8 alone fails
		/// because no supported bit matches.
		/// </summary>
		bool TestAnyFlag(int value)
		{
			for (int i = 0; i < SUPPORTED_TYMEDS.Length; i++) {
				if ((value & SUPPORTED_TYMEDS[i]) != 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Reports success without filling the medium.
		/// </summary>
		internal int NullDataHandler(ref FormatSpec format, ref Cursor medium)
		{
			return 0;
		}


		internal void ReleaseComStreams()
		{
			foreach (StreamAdapter stream in m_FileStreams) {
				stream.Close();
			}
		}


		/// <summary>
		/// Builds the flattened list depth-first: a folder "A" holding "b.txt" yields "A" then
		/// "A\b.txt". The parent is added before recursing so it comes first. An exception on one
		/// item skips only that item, and the items already added stay.
		/// </summary>
		internal void PopulateDescriptors(IEnumerable items, string prefix)
		{
			foreach (ShellExtension2 item in items) {
				try {
					FindFileData wfd = item.GetContextMenuSource();
					if (wfd != null) {
						string name = wfd.FileName;
						// The descriptor's own name is replaced by the prefixed relative path; the
						// unprefixed name is kept to build the prefix for its children.
						wfd.FileName = prefix + wfd.FileName;
						m_FileDescriptors.Add(wfd);
						m_FileDataObjects.Add(item);

						// Folders are enumerated for both folder and non-folder children, and
						// recursion goes as deep as the tree does.
						if ((wfd.Attributes & FileAttributes.Directory) != 0) {
							PopulateDescriptors(((AutomationHost)(object)item).GetEnumerator(
								new ObjectEventArgs(ItemVisibility.Folders | ItemVisibility.NonFolders,
									IntPtr.Zero)), prefix + name + @"\");
						}
					}
				} catch { }
			}
		}

		/// <summary>
		/// Reads the descriptor block from the COM source, preferring the Unicode layout and
		/// falling back to the ANSI one. Returns null when there is no source, neither format is
		/// available, the block is malformed, or any exception occurs.
		/// </summary>
		public FindFileData[] GetFileDescriptors()
		{
			if (ComSource == null)
				return null;

			try {
				bool isUnicode = true;

				FormatSpec formatetc;
				formatetc = new FormatSpec();
				formatetc.FormatId = (ushort)DataFormats.GetFormat(NativeMethods.CFSTR_FILEDESCRIPTOR).Id;
				formatetc.Medium = 1; /* TYMED_HGLOBAL */
				formatetc.Aspect = 1; /* DVASPECT_CONTENT */
				Cursor medium = new Cursor();
				// A non-zero result means the source could not supply this format, so the ANSI
				// format is tried next with a fresh medium.
				if (ComSource.Compare(ref formatetc, ref medium) != 0) {
					formatetc.FormatId = (ushort)DataFormats.GetFormat(NativeMethods.CFSTR_FILEDESCRIPTORA).Id;
					formatetc.Medium = 1; /* TYMED_HGLOBAL */
					formatetc.Aspect = 1; /* DVASPECT_CONTENT */
					medium = new Cursor();

					if (ComSource.Compare(ref formatetc, ref medium) != 0)
						return null;

					isUnicode = false;
				}

				IntPtr p = NativeMethods.GlobalLock(medium.Handle);
				int size = NativeMethods.GlobalSize(new HandleRef(null, medium.Handle));
				// Entry size follows the format that was actually obtained; mixing them would
				// misread every entry after the first.
				int entrySize = Marshal.SizeOf(isUnicode ? typeof(FileDescriptorUnicode) : typeof(FileEntry));
				int count = size >= 4 ? Marshal.ReadInt32(p) : -1;
				// The leading count must fit in the block: with size 4 + 2 * entrySize, a count of
				// 3 is rejected. Rejecting also unlocks and releases the medium.
				if (count < 0 || count > (size - 4) / entrySize) {
					NativeMethods.GlobalUnlock(medium.Handle);
					NativeMethods.ReleaseStgMedium(ref medium);
					return null;
				}

				FindFileData[] descriptors = new FindFileData[count];
				for (int i = 0; i < count; i++) {
					if (isUnicode) {
						FileDescriptorUnicode descriptorW = (FileDescriptorUnicode)Marshal.PtrToStructure(
							NativeMethods.AddOffset(p, 4 + (Marshal.SizeOf(typeof(FileDescriptorUnicode)) * i)),
							typeof(FileDescriptorUnicode));
						descriptors[i] = new FindFileData(ref descriptorW);
					} else {
						FileEntry descriptorA = (FileEntry)Marshal.PtrToStructure(
							NativeMethods.AddOffset(p, 4 + (Marshal.SizeOf(typeof(FileEntry)) * i)),
							typeof(FileEntry));
						descriptors[i] = new FindFileData(ref descriptorA);
					}
				}

				NativeMethods.GlobalUnlock(medium.Handle);
				NativeMethods.ReleaseStgMedium(ref medium);

				return descriptors;
			} catch (Exception e) {
				Debug.WriteLine(e);
				return null;
			}
		}

		/// <summary>
		/// Asks the source for the contents of item index and returns a wrapper matched to the
		/// medium it chose; the medium is not released here, so the returned handle stays valid for
		/// the caller.
		/// </summary>
		public object GetFileContentsHandle(int index)
		{
			if (ComSource == null)
				return null;

			try {
				FormatSpec formatetc;
				formatetc = new FormatSpec();
				formatetc.FormatId = (ushort)DataFormats.GetFormat(NativeMethods.CFSTR_FILECONTENTS).Id;
				// Mask 13 accepts global memory, a stream or a storage, and the source picks one.
				formatetc.Medium = 13; /* TYMED_HGLOBAL | TYMED_ISTREAM | TYMED_ISTORAGE */
				formatetc.Aspect = 1; /* DVASPECT_CONTENT */
				formatetc.Index = index;

				Cursor medium;
				medium = new Cursor();
				if (ComSource.Compare(ref formatetc, ref medium) != 0)
					return null;

				object result = null;
				// Checked in stream, global, storage order, so a medium reporting several bits is
				// treated as a stream; if none of them is set, the result is null.
				if ((medium.Medium & 4) != 0) { /* TYMED_ISTREAM */
					result = new ComHandle(medium.Handle);
				} else if ((medium.Medium & 1) != 0) { /* TYMED_HGLOBAL */
					result = new HandleRef(null, medium.Handle);
				} else if ((medium.Medium & 8) != 0) { /* TYMED_ISTORAGE */
					result = medium.Handle;
				}
				return result;
			} catch (Exception e) {
				Debug.WriteLine(e);
				return null;
			}
		}

		/// <summary>
		/// Fills a medium on request. File-descriptor and file-contents formats are built from the
		/// child items; every other format is served from InnerData in global memory or as a stream
		/// over global memory.
		/// </summary>
		int IDataExchange.Compare(ref FormatSpec format, ref Cursor medium)
		{
			string formatString = DataFormats.GetFormat((int)format.FormatId).Name;

			// Requests with no supported medium bit are refused before the format is looked at.
			if (!TestAnyFlag(format.Medium))
				return unchecked((int)0x80040069) /* DV_E_TYMED */;

			if (formatString == NativeMethods.CFSTR_FILEDESCRIPTOR) {
				int cb = Marshal.SizeOf(typeof(FindFileData));

				medium.Medium = 1; /* = TYMED_HGLOBAL */
				medium.Owner = IntPtr.Zero;

				// Enumeration happens here, lazily, so building the object stays cheap until a
				// caller actually asks for descriptors.
				if (!m_IsEnumerated) {
					PopulateDescriptors(ChildItems, string.Empty);
					m_IsEnumerated = true;
				}

				/* UINT + [ FILEDESCRIPTOR ] */
				medium.Handle = NativeMethods.GlobalAlloc(0x2042 /* GMEM_MOVEABLE | GMEM_ZEROINIT | GMEM_SHARE */,
					4 + (cb * m_FileDescriptors.Count));

				// Block layout: a 4-byte item count, then one FindFileData marshaled per
				// descriptor. For example, 3 descriptors need 4 + 3 * cb bytes.
				IntPtr p = NativeMethods.GlobalLock(new HandleRef(null, medium.Handle));
				{
					Marshal.WriteInt32(p, m_FileDescriptors.Count); /* cItems */
					p = NativeMethods.AddOffset(p, 4);

					// Structures are written with fDeleteOld false because the zero-initialized
					// block holds no earlier data to free.
					for (int i = 0; i < m_FileDescriptors.Count; i++) {
						Marshal.StructureToPtr(m_FileDescriptors[i] as FindFileData, p, false);
						p = NativeMethods.AddOffset(p, cb);
					}
				}
				NativeMethods.GlobalUnlock(new HandleRef(null, medium.Handle));

				return 0;
			} else if (formatString == NativeMethods.CFSTR_FILECONTENTS) {
				/* TYMED_ISTREAM */
				if (format.Index >= 0 && format.Index < m_FileDataObjects.Count) {
					medium.Medium = 4;
					medium.Owner = IntPtr.Zero;

					// Index bounds are checked first; an out-of-range index returns ErrSyntax, and
					// an item with no preview stream returns ErrAbort.
					Stream provider = (m_FileDataObjects[format.Index] as ShellExtension2).GetPreviewStream();
					if (provider == null)
						return NativeMethods.ErrAbort;

					StreamAdapter marshaler = new StreamAdapter(provider);
					medium.Handle = Marshal.GetComInterfaceForObject(marshaler, typeof(IComStream));

					// The adapter is tracked so the drop timer can close it after the caller has
					// finished reading.
					m_FileStreams.Add(marshaler);

					return 0;
				} else {
					return NativeMethods.ErrSyntax;
				}
			} else {
				// Global-memory requests start from a 1-byte zero-initialized block; the handlers
				// reallocate it to the real size.
				if ((format.Medium & 1) != 0) {
					medium.Medium = 1; /* TYMED_HGLOBAL */
					medium.Handle = NativeMethods.GlobalAlloc(0x2042 /* GMEM_MOVEABLE | GMEM_ZEROINIT | GMEM_SHARE */, 1);
					medium.Owner = IntPtr.Zero;
					if (medium.Handle == IntPtr.Zero) {
						return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;
					}

					// If filling fails, the placeholder is freed and the handle cleared, so a
					// failed request hands back no memory.
					int result = ((IDataExchange)this).Duplicate(ref format, ref medium);
					if (result < 0) {
						NativeMethods.GlobalFree(new HandleRef(medium, medium.Handle));
						medium.Handle = IntPtr.Zero;
					}
					return result;
				} else if ((format.Medium & 4) != 0) {
					IntPtr bytes = IntPtr.Zero;

					medium.Medium = 4; /* = TYMED_ISTREAM */
					medium.Owner = IntPtr.Zero;

					// Stream requests take the data as a byte array from InnerData and copy it
					// into global memory of exactly that length.
					byte[] data = GetData(formatString) as byte[];
					bytes = NativeMethods.GlobalAlloc(0x2042 /* GMEM_MOVEABLE | GMEM_ZEROINIT | GMEM_SHARE */, data.Length);

					IntPtr ptr = NativeMethods.GlobalLock(new HandleRef(null, bytes));
					Marshal.Copy(data, 0, ptr, data.Length);
					NativeMethods.GlobalUnlock(new HandleRef(null, bytes));

					IntPtr pUnk = IntPtr.Zero;
					// Passing true makes the created stream own the global block and free it when
					// the stream is released.
					NativeMethods.CreateStreamOnHGlobal(bytes, true, ref pUnk);

					medium.Handle = pUnk;
					return 0;
				} else {
					// Only bits 16, 32 and 64 can reach this branch, and DataFormatHandler serves
					// only global memory, so these requests end with DV_E_TYMED.
					medium.Medium = format.Medium;
					int result = ((IDataExchange)this).Duplicate(ref format, ref medium);
					return result;
				}
			}
		}


		/// <summary>
		/// Picks a packing handler from the data's type and format name. A Stream is copied as is;
		/// text formats become ANSI or UTF-16 strings; file drops become a DROPFILES block;
		/// serializable values fall through to binary serialization. Anything else returns E_FAIL.
		/// </summary>
		int DataProvideHandler(object data, string format, ref Cursor medium)
		{
			int hr = unchecked((int)0x80004005 /* E_FAIL */);
			if (data is Stream) {
				return DataStreamHandler(ref medium.Handle, (Stream)data);
			} else {
				if (format.Equals(DataFormats.Text) || format.Equals(DataFormats.Rtf) || format.Equals(DataFormats.Html) ||
					format.Equals(DataFormats.OemText)) {
					return DataStringHandler(medium.Handle, data.ToString(), false);
				} else if (format.Equals(DataFormats.UnicodeText)) {
					return DataStringHandler(medium.Handle, data.ToString(), true);
				} else if (format.Equals(DataFormats.FileDrop)) {
					return DataFileDropHandler(medium.Handle, (string[])data);
				} else if (format.Equals(FileNameFormat)) {
					// Only the first URL or file name is written; an empty array throws here.
					string[] urls = (string[])data;
					return DataStringHandler(medium.Handle, urls[0], false);
				} else if (format.Equals(UnicodeFileNameFormat)) {
					string[] urls = (string[])data;
					return DataStringHandler(medium.Handle, urls[0], true);
				} else if (format.Equals(DataFormats.Dib) && data is Image) {
					return unchecked((int)0x80040069) /* DV_E_TYMED */;
				} else if (format.Equals(DataFormats.Serializable) || data is ISerializable) {
					return DataSerializableHandler(ref medium.Handle, data);
				} else {
					if (data != null && data.GetType().IsSerializable) {
						return DataSerializableHandler(ref medium.Handle, data);
					} else {
						return hr;
					}
				}
			}
		}

		/// <summary>
		/// A byte array is copied raw into a resized block. Any other value is prefixed with
		/// SerializationHeader, serialized with BinaryFormatter and copied through
		/// DataStreamHandler.
		/// </summary>
		int DataSerializableHandler(ref IntPtr hGlobal, object value)
		{
			byte[] bytes = value as byte[];
			if (bytes != null) {
				// The resized block takes exactly the byte array's length, with no extra
				// terminator.
				hGlobal = NativeMethods.GlobalReAlloc(new HandleRef(null, hGlobal), bytes.Length, 0x2002 /* GMEM_MOVEABLE | GMEM_SHARE */);
				var ptr = NativeMethods.GlobalLock(new HandleRef(null, hGlobal));
				Marshal.Copy(bytes, 0, ptr, bytes.Length);
				NativeMethods.GlobalUnlock(new HandleRef(null, hGlobal));
				return 0;
			} else {
				Stream collectionStream = new MemoryStream();
				// The writer is not flushed or disposed, and the header bytes land in the
				// MemoryStream ahead of the formatter output.
				new BinaryWriter(collectionStream).Write(SerializationHeader);

				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(collectionStream, value);
				return DataStreamHandler(ref hGlobal, collectionStream);
			}
		}

		/// <summary>
		/// Allocates a new block of exactly the stream's length and replaces hGlobal with it; the
		/// length is cast to int, so streams are assumed to fit in that range.
		/// </summary>
		int DataStreamHandler(ref IntPtr hGlobal, Stream value)
		{
			var length = (int)value.Length;
			hGlobal = NativeMethods.GlobalAlloc(0x2002 /* GMEM_MOVEABLE | GMEM_SHARE */, length);
			if (hGlobal == IntPtr.Zero)
				return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;
			var rawData = NativeMethods.GlobalLock(new HandleRef(null, hGlobal));
			if (rawData == IntPtr.Zero)
				return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;

			try {
				byte[] bytes = new byte[length];
				// Rewinding is required because a stream that was just written, as in
				// DataSerializableHandler, is positioned at its end.
				value.Position = 0;
				value.Read(bytes, 0, length);
				Marshal.Copy(bytes, 0, rawData, length);
			} finally {
				NativeMethods.GlobalUnlock(new HandleRef(null, hGlobal));
			}

			return 0;
		}

		/// <summary>
		/// Resizes the given block to hold the string and its terminator. Returns E_INVALIDARG for
		/// a zero handle and E_OUTOFMEMORY when resizing or locking fails.
		/// </summary>
		int DataStringHandler(IntPtr medium, string value, bool unicode)
		{
			if (medium == IntPtr.Zero)
				return unchecked((int)0x80070057) /* E_INVALIDARG */;

			IntPtr hGlobal = IntPtr.Zero;

			if (unicode) {
				// Example: "abc" needs 3 * 2 + 2 = 8 bytes. Only 6 are copied, and the
				// zero-initialized reallocation supplies the two-byte terminator.
				int handlerLength = value.Length * 2 + 2;
				hGlobal = NativeMethods.GlobalReAlloc(new HandleRef(null, medium), handlerLength, 0x2042 /* GMEM_MOVEABLE | GMEM_ZEROINIT | GMEM_SHARE */);
				if (hGlobal == IntPtr.Zero)
					return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;

				IntPtr unmanagedBuffer = NativeMethods.GlobalLock(new HandleRef(null, hGlobal));
				if (unmanagedBuffer == IntPtr.Zero)
					return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;

				char[] chars = value.ToCharArray(0, value.Length);
				NativeMethods.RtlMoveMemory(unmanagedBuffer, chars, chars.Length * 2);
			} else {
				// Code page 0 selects the system ANSI code page; the first call measures the
				// output and the second converts into a buffer of that size.
				int resultSize = NativeMethods.WideCharToMultiByte(0, 0, value, value.Length, null, 0, IntPtr.Zero, IntPtr.Zero);
				byte[] bytes = new byte[resultSize];
				NativeMethods.WideCharToMultiByte(0, 0, value, value.Length, bytes, bytes.Length, IntPtr.Zero, IntPtr.Zero);
				hGlobal = NativeMethods.GlobalReAlloc(new HandleRef(null, medium), resultSize + 1, 0x2042 /* GMEM_MOVEABLE | GMEM_ZEROINIT | GMEM_SHARE */);
				if (hGlobal == IntPtr.Zero)
					return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;

				IntPtr unmanagedBuffer = NativeMethods.GlobalLock(new HandleRef(null, hGlobal));
				if (unmanagedBuffer == IntPtr.Zero)
					return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;

				NativeMethods.RtlMoveMemory(unmanagedBuffer, bytes, resultSize);
				// Writes the terminator explicitly in the extra byte reserved by the resultSize +
				// 1 allocation.
				Marshal.Copy(new byte[1], 0, (IntPtr)((long)unmanagedBuffer + resultSize), 1);
			}

			if (hGlobal != IntPtr.Zero) {
				NativeMethods.GlobalUnlock(new HandleRef(null, hGlobal));
			}
			return 0;
		}

		/// <summary>
		/// Returns the string's length without its terminator: the char count when the default char
		/// size is 2, otherwise the ANSI length. Strings holding embedded nulls are measured piece
		/// by piece. A null or empty string gives 0.
		/// </summary>
		internal static int GetNullTerminatedSize(string value)
		{
			if (value == null)
				return 0;

			if (Marshal.SystemDefaultCharSize == 2)
				return value.Length;
			if (value.Length == 0)
				return 0;
			if (value.IndexOf('\0') > -1)
				return MultipleStringByteLength(value);
			else
				return NativeMethods.lstrlen(value);
		}

		/// <summary>
		/// Splits at the first null and recurses on the rest: on a 1-byte system, "ab\0c" measures
		/// "ab" plus "c" plus 1 for the separator.
		/// </summary>
		static int MultipleStringByteLength(string value)
		{
			int nullIndex = value.IndexOf('\0');
			if (nullIndex > -1) {
				string s1 = value.Substring(0, nullIndex);
				string s2 = value.Substring(nullIndex + 1);

				// The + 1 counts the null that was removed by splitting.
				return GetNullTerminatedSize(s1) + MultipleStringByteLength(s2) + 1; /* plus NULL character */
			} else
				return GetNullTerminatedSize(value);
		}

		/// <summary>
		/// Builds a DROPFILES block: a 20-byte header, each path followed by a null, then one more
		/// null ending the list. A null or empty array succeeds without touching the medium.
		/// </summary>
		int DataFileDropHandler(IntPtr medium, string[] value)
		{
			if (value != null) {
				if (value.Length < 1)
					return 0;

				if (medium == IntPtr.Zero)
					return unchecked((int)0x80070057) /* E_INVALIDARG */;

				// The layout is chosen by the system's default char size, not by the format
				// requested.
				bool isUnicode = (Marshal.SystemDefaultCharSize != 1);

				IntPtr ptr = IntPtr.Zero;
				const int composeHeaderLength = 5 * 4; /* sizeof(DROPFILES) */

				int buflen = composeHeaderLength;
				if (isUnicode) {
					for (int i = 0; i < value.Length; i++) {
						// Example: Unicode paths "a" and "bc" need 20 + 4 + 6 + 2 = 32 bytes.
						buflen += (value[i].Length + 1) * 2;
					}
					buflen += 2;
				} else {
					for (int i = 0; i < value.Length; i++) {
						buflen += GetNullTerminatedSize(value[i]) + 1;
					}
					buflen += 1;
				}

				IntPtr hGlobal = NativeMethods.GlobalReAlloc(new HandleRef(null, medium), buflen, 0x2002 /* GMEM_MOVEABLE | GMEM_SHARE */);

				if (hGlobal == IntPtr.Zero)
					return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;

				IntPtr unmanagedBuffer = NativeMethods.GlobalLock(new HandleRef(null, hGlobal));
				if (unmanagedBuffer == IntPtr.Zero)
					return unchecked((int)0x8007000E) /* E_OUTOFMEMORY */;

				ptr = unmanagedBuffer;
				// The first header field is the offset where the paths begin (20); the last field
				// marks the paths as wide when set to -1.
				int[] header = new int[] { composeHeaderLength, 0, 0, 0, 0 };
				if (isUnicode)
					header[4] = -1;
				Marshal.Copy(header, 0, ptr, header.Length); /* DROPFILES */

				ptr = (IntPtr)((long)ptr + composeHeaderLength);
				for (int i = 0; i < value.Length; i++) {
					if (isUnicode) {
						NativeMethods.RtlMoveMemory(ptr, value[i], value[i].Length * 2);
						ptr = (IntPtr)((long)ptr + value[i].Length * 2);
						Marshal.Copy(new byte[2], 0, ptr, 2);
						ptr = (IntPtr)((long)ptr + 2);
					} else {
						int length = GetNullTerminatedSize(value[i]);
						NativeMethods.RtlMoveMemoryAnsi(ptr, value[i], length);
						ptr = (IntPtr)((long)ptr + length);
						Marshal.Copy(new byte[1], 0, ptr, 1);
						ptr = (IntPtr)((long)ptr + 1);
					}
				}
				// The extra null after the final path's own terminator ends the list.
				if (isUnicode) {
					Marshal.Copy(new char[1], 0, ptr, 1); /* NULL arg */
					ptr = (IntPtr)((long)ptr + 2);
				} else {
					Marshal.Copy(new byte[1], 0, ptr, 1); /* NULL arg */
					ptr = (IntPtr)((long)ptr + 1);
				}
				NativeMethods.GlobalUnlock(new HandleRef(null, hGlobal));
			}
			return 0;
		}

		/// <summary>
		/// Serves a format from InnerData into global memory only. Both the requested and the
		/// supplied medium must carry a supported bit, and the format must be present in InnerData.
		/// </summary>
		int DataFormatHandler(ref FormatSpec format, ref Cursor medium)
		{
			if (TestAnyFlag(format.Medium) && TestAnyFlag(medium.Medium)) {
				string formatName = DataFormats.GetFormat((int)format.FormatId).Name;
				if (!GetDataPresent(formatName)) {
					return unchecked((int)0x80040064) /* DV_E_FORMATETC */;
				}

				object data = GetData(formatName);
				// Any request without the global-memory bit is refused with DV_E_TYMED even though
				// it passed the supported-bit check.
				if ((format.Medium & 1) != 0) { /* TYMED_HGLOBAL */
					return DataProvideHandler(data, formatName, ref medium);
				} else {
					return unchecked((int)0x80040069) /* DV_E_TYMED */;
				}
			} else {
				return unchecked((int)0x80040069) /* DV_E_TYMED */;
			}
		}

		int IDataExchange.Duplicate(ref FormatSpec format, ref Cursor medium)
		{
			return DataFormatHandler(ref format, ref medium);
		}

		/// <summary>
		/// Answers whether a format could be supplied, without producing data. Only the content
		/// aspect is accepted, and the medium must carry a supported bit.
		/// </summary>
		int IDataExchange.Discard(ref FormatSpec format)
		{
			if (format.Aspect == 1) { /* DVASPECT_CONTENT */
				if (!TestAnyFlag(format.Medium))
					return unchecked((int)0x80040069) /* DV_E_TYMED */;

				// Format id 0 returns 1 (S_FALSE) instead of an error.
				if (format.FormatId == 0) {
					return 1;
				}

				string formatName = DataFormats.GetFormat((int)format.FormatId).Name;
				if (!GetDataPresent(formatName))
					return unchecked((int)0x80040064) /* DV_E_FORMATETC */;

				return 0;
			} else {
				return unchecked((int)0x8004006B) /* DV_E_DVASPECT */;
			}
		}

		/// <summary>
		/// Always reports that the requested format is already canonical, leaving formatOut
		/// untouched.
		/// </summary>
		int IDataExchange.Merge(ref FormatSpec formatIn, ref FormatSpec formatOut)
		{
			return 0x00040130; /* DATA_S_SAMEFORMATETC */
		}

		/// <summary>
		/// True once a preferred effect has been recorded, or when a pending effect is set and is
		/// not None (0).
		/// </summary>
		public bool HasPendingEffect()
		{
			return PreferredEffect != uint.MaxValue || (PendingEffect != uint.MaxValue && PendingEffect != 0u);
		}

		/// <summary>
		/// The value 2 is DragDropEffects.Move. Which rule applies depends on whether the probed
		/// procedure can be resolved from the probed module. If it cannot, a non-shell source with
		/// a recorded performed effect needs both preferred and performed to be Move, and otherwise
		/// pending and preferred must both be Move.
		/// </summary>
		public bool IsMoveOperation()
		{
			if (NativeMethods.GetProcAddressFromModule(NativeMethods.ProbeModuleName, NativeMethods.ProbeProcedureName) == NativeMethods.ZeroHandle) {
				if (PerformedEffect != uint.MaxValue && !IsShellSource) {
					return PreferredEffect == 2 && PerformedEffect == 2;
				}
				return PendingEffect == 2 && PreferredEffect == 2;
			}

			if (!IsShellSource) {
				return PerformedEffect != uint.MaxValue && PreferredEffect == 2;
			}
			return PreferredEffect == 2;
		}

		/// <summary>
		/// Resolves the registered clipboard id for the name and sends effect to the COM source.
		/// </summary>
		void ExecuteSetData(string format, int effect)
		{
			SetSourceData((ushort)DataFormats.GetFormat(format).Id, effect);
		}

		/// <summary>
		/// Sends a 4-byte global block holding effect to the COM source, with the release flag set;
		/// the caller must have a non-null ComSource.
		/// </summary>
		void SetSourceData(ushort formatId, int effect)
		{
			FormatSpec formatetc;
			formatetc = new FormatSpec();
			formatetc.FormatId = formatId;
			formatetc.Aspect = 1; /* DVASPECT_CONTENT */
			formatetc.Index = -1;
			formatetc.Medium = 1; /* TYMED_HGLOBAL */
			formatetc.Target = IntPtr.Zero;

			Cursor medium;
			medium = new Cursor();
			medium.Owner = IntPtr.Zero;
			medium.Medium = 1; /* TYMED_HGLOBAL */
			medium.Handle = NativeMethods.GlobalAlloc(2 /* GMEM_MOVEABLE */, 4);
			Marshal.WriteInt32(NativeMethods.GlobalLock(new HandleRef(null, medium.Handle)), effect);
			NativeMethods.GlobalUnlock(new HandleRef(null, medium.Handle));

			// The block is not freed here after the call.
			ComSource.DuplicateIf(ref formatetc, ref medium, true);
		}

		/// <summary>
		/// Returns -1 when the source cannot supply the value, which callers cannot tell apart from
		/// a stored -1.
		/// </summary>
		int GetDropData(string format)
		{
			return GetSourceData((ushort)DataFormats.GetFormat(format).Id);
		}

		/// <summary>
		/// Reads a single 4-byte integer from the COM source. Returns -1 if the request fails, if
		/// the medium is not global memory, or if the handle is zero.
		/// </summary>
		int GetSourceData(ushort formatId)
		{
			FormatSpec formatetc;
			formatetc = new FormatSpec();
			formatetc.FormatId = formatId;
			formatetc.Aspect = 1; /* DVASPECT_CONTENT */
			formatetc.Index = -1;
			formatetc.Medium = 1; /* TYMED_HGLOBAL */
			formatetc.Target = IntPtr.Zero;

			Cursor medium;
			medium = new Cursor();
			if (ComSource.Compare(ref formatetc, ref medium) != 0)
				return -1;

			// Only the first 4 bytes are read, whatever the block size.
			if (medium.Medium == 1 && medium.Handle != IntPtr.Zero) {
				int source = Marshal.ReadInt32(NativeMethods.GlobalLock(new HandleRef(null, medium.Handle)));
				NativeMethods.GlobalUnlock(new HandleRef(null, medium.Handle));
				return source;
			} else {
				return -1;
			}
		}


		/// <summary>
		/// Overwrites both file formats in InnerData with one zero byte each. Compare builds those
		/// two formats from the child items instead of reading InnerData.
		/// </summary>
		public void ClearEffectFormats()
		{
			byte[] data = new byte[1];
			SetData(NativeMethods.CFSTR_FILEDESCRIPTOR, data); /* clear */
			SetData(NativeMethods.CFSTR_FILECONTENTS, data); /* clear */
		}


		/// <summary>
		/// Accepts incoming data and stores a byte copy of it in InnerData. The three effect
		/// formats also update the matching effect field and may restart the drop timer.
		/// </summary>
		int IDataExchange.DuplicateIf(ref FormatSpec format, ref Cursor medium, bool release)
		{
			string formatName = DataFormats.GetFormat((int)format.FormatId).Name;
			// A medium whose type differs from the format's declared medium is declined with 1
			// instead of an error code.
			if (format.Medium != medium.Medium)
				return 1;

			if ((format.Medium & 1) != 0) { /* TYMED_HGLOBAL */
				int byteLength = NativeMethods.GlobalSize(new HandleRef(null, medium.Handle));

				IntPtr unmanagedBuffer = NativeMethods.GlobalLock(new HandleRef(null, medium.Handle));
				byte[] managedBytes = new byte[byteLength];
				Marshal.Copy(unmanagedBuffer, managedBytes, 0, byteLength);

				// Effect values are read from the first 4 bytes of the block, and the whole block
				// is still stored in InnerData below.
				if (formatName == NativeMethods.CFSTR_PERFORMEDDROPEFFECT) {
					PreferredEffect = (uint)Marshal.ReadInt32(
						NativeMethods.GlobalLock(new HandleRef(null, medium.Handle)));

					// A timer is started only while OperationState is 0, which ICounter.SetSource
					// changes to -1 and ICounter.Configure resets to 0.
					if (OperationState == 0) {
						StartDropTimer();
					}
				} else if (formatName == NativeMethods.CFSTR_LOGICALPERFORMEDDROPEFFECT) {
					LogicalEffect = (uint)Marshal.ReadInt32(
						NativeMethods.GlobalLock(new HandleRef(null, medium.Handle)));

					if (OperationState == 0) {
						StartDropTimer();
					}
				} else if (formatName == NativeMethods.CFSTR_ASYNCOPERATIONEXECUTING) {
					PerformedEffect = (uint)Marshal.ReadInt32(
						NativeMethods.GlobalLock(new HandleRef(null, medium.Handle)));

					if (OperationState == 0) {
						StartDropTimer();
					}
				}

				InnerData.SetData(formatName, (object)managedBytes);
				NativeMethods.GlobalUnlock(new HandleRef(null, medium.Handle));
			} else if ((format.Medium & 4) != 0) { /* TYMED_ISTREAM */
				// Stream data is read in a single call of cbSize bytes, starting from the stream's
				// current position.
				ComTypes.IStream stream = Marshal.GetObjectForIUnknown(medium.Handle) as ComTypes.IStream;
				ComTypes.STATSTG stat = new ComTypes.STATSTG();
				// Flag 1 skips allocating the name, since only the size is used.
				stream.Stat(out stat, 1); /* STATFLAG = NONAME */
				byte[] bytes = new byte[stat.cbSize];
				stream.Read(bytes, (int)stat.cbSize, IntPtr.Zero);
				InnerData.SetData(formatName, (object)bytes);
			}
			return 0;
		}

		/// <summary>
		/// True only when the stored target CLSID equals NativeMethods.ShellGuid28; a missing value
		/// yields Guid.Empty and fails the comparison.
		/// </summary>
		public bool HasTargetClsid()
		{
			if (TargetCLSID.Equals(NativeMethods.ShellGuid28))
				return true;

			return false;
		}

		/// <summary>
		/// Writes a new format enumerator over this object into the caller's pointer slot; the
		/// formats it lists come from this object's IDataObject members.
		/// </summary>
		int IDataExchange.Register(int direction, IntPtr enumerator)
		{
			ClipboardFormatEnumerator marshaler = new ClipboardFormatEnumerator((IDataObject)this);
			Marshal.WriteIntPtr(enumerator,
				Marshal.GetComInterfaceForObject(marshaler, typeof(IEnumFormatEtc)));
			return 0;
		}

		/// <summary>
		/// Sets connection to 0 and reports not implemented.
		/// </summary>
		int IDataExchange.Enumerate(ref FormatSpec format, uint advf, IntPtr adviseSink, out uint connection)
		{
			connection = 0;
			return NativeMethods.ErrNotImplemented;
		}

		int IDataExchange.Revoke(uint connection)
		{
			return NativeMethods.ErrNotImplemented;
		}

		int IDataExchange.Unregister(ref IntPtr enumAdvise)
		{
			return NativeMethods.ErrNotImplemented;
		}

		public object GetData(Type format)
		{
			return InnerData.GetData(format);
		}

		public object GetData(string format)
		{
			return InnerData.GetData(format);
		}

		public object GetData(string format, bool autoConvert)
		{
			return InnerData.GetData(format, autoConvert);
		}

		public bool GetDataPresent(Type format)
		{
			return InnerData.GetDataPresent(format);
		}

		public bool GetDataPresent(string format)
		{
			return InnerData.GetDataPresent(format);
		}

		public bool GetDataPresent(string format, bool autoConvert)
		{
			return InnerData.GetDataPresent(format, autoConvert);
		}

		public string[] GetFormats()
		{
			return InnerData.GetFormats();
		}

		public string[] GetFormats(bool autoConvert)
		{
			return InnerData.GetFormats(autoConvert);
		}

		public void SetData(object data)
		{
			InnerData.SetData(data);
		}

		public void SetData(Type format, object data)
		{
			InnerData.SetData(format, data);
		}

		public void SetData(string format, object data)
		{
			InnerData.SetData(format, data);
		}

		public void SetData(string format, bool autoConvert, object data)
		{
			InnerData.SetData(format, autoConvert, data);
		}

		/// <summary>
		/// Stores the value as AsyncMode and always succeeds.
		/// </summary>
		int ICounter.Increment(int value)
		{
			AsyncMode = value;
			return 0;
		}

		int ICounter.Get(ref int value)
		{
			value = AsyncMode;
			return 0;
		}

		/// <summary>
		/// Marks the operation as running (-1), which stops effect writes from starting the drop
		/// timer.
		/// </summary>
		int ICounter.SetSource(IntPtr bindContext)
		{
			OperationState = -1;
			return 0;
		}

		int ICounter.Read(ref int value)
		{
			value = OperationState;
			return 0;
		}

		/// <summary>
		/// Marks the operation as finished (0) and always starts the drop timer, whatever result
		/// and effects are.
		/// </summary>
		int ICounter.Configure(int result, IntPtr bindContext, uint effects)
		{
			OperationState = 0;
			StartDropTimer();
			return 0;
		}

		/// <summary>
		/// True stores -1, the same value the constructors start with; false stores 0.
		/// </summary>
		public void SetAsyncFlag(bool value)
		{
			AsyncMode = value ? -1 : 0;
		}
	}
}
