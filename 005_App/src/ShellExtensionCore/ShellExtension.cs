/*
 * Exposes a WinForms ContextMenuStrip, built by subclasses through CreateContextMenu, as a shell
 * context menu over COM-style methods that return HRESULT codes. One GetCommandString overload
 * registers the strip's items with a ToolStripRegistry starting at a caller-given command id.
 * Rewind decodes the invocation structure and clicks the chosen item by name or by index through
 * that same registry. Another overload copies an item's name or tooltip into a caller buffer. The
 * IDataStreamWriter and IRegionEnumerator members forward to shared implementations.
 */
namespace ShellExtensionCore {
	using App.Groups;
	using App.Interop.DataStreams;
	using App.Interop.Sequential;
	using Interop.Win32Macros;
	using ToolStripCache;
	using ShellHandlers2;
	using Util.Packing;

	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	[Group(CategoryKind.ContextMenu)]
	public abstract class ShellExtension : ReadOnlyContextMenuExtension,
		IRegionEnumerator, IDataStreamWriter, IDataStream {

		private const int E_FAIL = -2147467259;

		private Dictionary<uint, MenuItemTag[]> _ColorChangeTagIndices;
		/// <summary>
		/// Built by CreateContextMenu on first use, so the subclass's menu is created once and
		/// reused by every later call.
		/// </summary>
		private readonly Lazy<ContextMenuStrip> Menu;

		private readonly ToolStripRegistry HelperInstance;

		/// <summary>
		/// Set by StoreTargetInfo on each Rewind and null until the first one.
		/// </summary>
		private ContextMenuExtensionMenu _ActiveAccessor;

		protected abstract bool CanProvideAccessibility();

		protected abstract ContextMenuStrip CreateContextMenu();

		/// <summary>
		/// Default constructor
		/// </summary>
		protected ShellExtension() {
			_ColorChangeTagIndices = new Dictionary<uint, MenuItemTag[]>();
			HelperInstance = new ToolStripRegistry();

			Menu = new Lazy<ContextMenuStrip>(this.CreateContextMenu);
		}

		/// <summary>
		/// The VerbsOnly flag returns 0 and DefaultOnly returns a packed zero without building the
		/// menu; otherwise items are registered from id i and the packed count is x2 - x1 + 1,
		/// treating x2 as the last id used, so i = 100 with x2 = 104 reports 5.
		/// </summary>
		int IDataStream.GetCommandString(IntPtr a, uint c, int i, int k, ReadResult l) {
			this.WriteLine(String.Format("IContextMenu.GetCommandString\n{0}\n",
				Environment.NewLine, String.Join(Environment.NewLine, Keys())));

			if (l.HasFlag(ReadResult.VerbsOnly)) return 0;

			if (l.HasFlag(ReadResult.DefaultOnly)) {
				return BitPacker.PackValues(0U, 0U, 0U);
			}

			try {
				if (!this.CanProvideAccessibility()) {
					return 1;
				}
			} catch (Exception ex) {
				LogUncaughtException("QueryContextMenu", ex);
				return E_FAIL;
			}

			var x1 = (uint)i;
			var x2 = 0U;
			try {
				// Clearing before registering drops ids from an earlier call, so the ids reported
				// to the caller match those the registry clicks.
				HelperInstance.Clear();
				x2 = HelperInstance.RegisterItems(a, c, x1, Menu.Value.Items);
			} catch (Exception ex) {
				LogUncaughtException("pvt_QueryContextMenu",
					ex);
				return E_FAIL;
			}

			return BitPacker.PackValues(0U, 0U, (x2 - x1) + 1); // no. of added items

		}
		int IDataStreamWriter.GetCommandString(IntPtr a, uint c, int i, int k, ReadResult l) {
			return ((IDataStream)this).GetCommandString(a, c, i, k, l);
		}

		int IRegionEnumerator.GetCommandString(IntPtr a, uint c, int i, int k, ReadResult l) {
			return ((IDataStream)this).GetCommandString(a, c, i, k, l);
		}

		int IDataStream.Rewind(IntPtr a) {
			var b = false;
			var c = (ClassInfo)Marshal.PtrToStructure(a, typeof(ClassInfo));
			ItemDetails d;

			d = default(ItemDetails);
			// The structure is reread as the larger ItemDetails only when its declared size equals
			// that type's size and the HaveTarget flag is set.
			if ((long)c.Size == Marshal.SizeOf(typeof(ItemDetails)) &&
				(c.Flags & StorageKind.HaveTarget) != 0) {
				b = true;
				d = (ItemDetails)Marshal.PtrToStructure(a,
					typeof(ItemDetails));
			}
			StoreTargetInfo(b, c, d);
			// A value with nonzero bits above the low 16 is read as a pointer to an ANSI item
			// name; otherwise its low word is the item index, so 0x0003 selects index 3.
			if (!b && (c.Menu.ToInt64() >> 16) != 0) {
				string b0 = Marshal.PtrToStringAnsi(c.Menu);
				this.WriteLine(String.Format(
					"Determined target info from std OBJECT_INFO structure, helpFile={0}",
					b0));
				if (!HelperInstance.ClickByName(b0)) {
					// A failed click throws a COM exception instead of returning an error code.
					Marshal.ThrowExceptionForHR(E_FAIL);
				}
			} else if (b && (((IntPtr)d.Context).ToInt64() >> 16) != 0) {
				string b0 = Marshal.PtrToStringAnsi(c.Menu);
				this.WriteLine(String.Format(
					"Determined target info from std OBJECT_INFO structure, helpFile={0}", b0));
				if (!HelperInstance.ClickByName(b0)) {
					Marshal.ThrowExceptionForHR(E_FAIL);
				}
			}
			else {
				var x2 = Macros.LowWord(c.Menu.ToInt32());
				this.WriteLine(String.Format(
					"Determined target info from std OBJECT_INFO structure, helpFileAttrs={0}",
					x2));
				if (!HelperInstance.ClickByIndex(x2)) {
					Marshal.ThrowExceptionForHR(E_FAIL);
				}
			}

			return 0;
		}
		int IDataStreamWriter.Rewind(IntPtr a) {
			return ((IDataStream)this).Rewind(a);
		}

		int IRegionEnumerator.Rewind(IntPtr a) {
			return ((IDataStream)this).Rewind(a);
		}

		/// <summary>
		/// The extended structure supplies the handle and priority when present; otherwise the
		/// basic structure's Background and Index are used.
		/// </summary>
		private void StoreTargetInfo(bool a, ClassInfo c, ItemDetails i) {
			if (a) {
				var l = new ContextMenuExtensionMenu();
				l.SetHandle(i.Handle);
				l.SetPriority(i.Priority);
				_ActiveAccessor = l;
				return;
			}
			var o = new ContextMenuExtensionMenu();
			o.SetHandle(c.Background);
			o.SetPriority(c.Index);
			_ActiveAccessor = o;
		}

		int IDataStream.GetCommandString(int a, NameFormat c, int i,
			System.Text.StringBuilder k, int l) {
			// An index at or past the item count returns E_FAIL, while a negative index passes
			// this check and the indexer throws.
			if (a >= Menu.Value.Items.Count)
				return E_FAIL;
			var m = Menu.Value.Items[a];
			var o = String.Empty;
			switch (c) {
				case NameFormat.Name:
					o = m.Name;
					break;
				case NameFormat.Info:
					o = m.ToolTipText ?? String.Empty;
					break;
			}
			// l counts the terminator, so l = 10 leaves room for 9 characters; a longer text
			// throws with the given HRESULT and the return after it is not reached.
			if (o.Length > l - 1) {
				Marshal.ThrowExceptionForHR(-2147024774);
				return E_FAIL;
			}

			k.Clear();
			k.Append(o);
			return 0;
		}

		int IDataStreamWriter.GetCommandString(int a, NameFormat c, int i, System.Text.StringBuilder k, int l) {
			return ((IDataStream)this).GetCommandString(a, c, i, k, l);
		}

		int IRegionEnumerator.GetCommandString(int a, NameFormat c, int i, System.Text.StringBuilder k, int l) {
			return ((IDataStream)this).GetCommandString(a, c, i, k, l);
		}

		int IDataStreamWriter.Commit(uint a, IntPtr c, IntPtr i) {
			IntPtr k = IntPtr.Zero;

			// Commit delegates to Fetch with a discarded result slot.
			return ((IRegionEnumerator)this).Fetch(a, c, i, ref k);
		}

		int IRegionEnumerator.Commit(uint a, IntPtr c, IntPtr i) {
			IntPtr k = IntPtr.Zero;

			return ((IRegionEnumerator)this).Fetch(a, c, i, ref k);
		}

		int IRegionEnumerator.Fetch(uint a, IntPtr c, IntPtr i, ref IntPtr k) {
			if (a == 0x117U) { // WM_INITMENUPOPUP
				// Only the low word of i reaches OnMenuOpening; every other message returns 0
				// untouched.
				int l = WinMacros.GetLowWord(i);
				WinMacros.GetHighWord(i);

				OnMenuOpening(l);
			}
			return 0;
		}

		protected ContextMenuExtensionMenu GetActiveAccessor() {
			return _ActiveAccessor;
		}

		/// <summary>
		/// Override hook for popup initialization; the base does nothing.
		/// </summary>
		protected virtual void OnMenuOpening(int a) {

		}
	}
}
