/*
 * Carries menu-drawing and menu-item event data and adapts OLE drag-and-drop calls to a shell
 * extension. MenuDrawEventArgs and MenuItemEventArgs take their values in the constructor and
 * expose them through getters. DropTargetAdapter turns the four IDataObjectAdvisor calls into
 * DragEnter, DragOver, DragLeave and DragDrop. Each of these resolves the top-level window under
 * the cursor, wraps the incoming data object as a ComDataObject and raises an event on dropSink,
 * then writes the effect the sink chose back through the effect pointer. Between calls it keeps
 * the data wrapper, last effect, mouse-button bits and target window, and DragDrop reads what the
 * earlier calls left behind.
 */
using System;
using System.Runtime.CompilerServices;

namespace MenuDrawing
{
    public class MenuDrawEventArgs : EventArgs
    {
        private App.NativeMenus.NativeMenuItem _menuItem;
        private ShellIntegration.ShellExtension2[] _children;
        private nint _handle;
        /// <summary>
        /// Internal rather than private, so code in the same assembly can read or overwrite type
        /// and state after construction; outside callers only see them through GetItemType and
        /// GetItemState.
        /// </summary>
        internal Interop.ShowModes.ShowMode itemType;
        internal MenuFlags.ItemFlags itemState;

        public App.NativeMenus.NativeMenuItem MenuItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _menuItem; }
        }

        public ShellIntegration.ShellExtension2[] Children
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _children; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public nint GetHandle()
        {
            return _handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public Interop.ShowModes.ShowMode GetItemType()
        {
            return itemType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public MenuFlags.ItemFlags GetItemState()
        {
            return itemState;
        }

        /// <summary>
        /// Stores all five values as given with no null checks, so MenuItem and Children may be
        /// null if the caller passes null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuDrawEventArgs(App.NativeMenus.NativeMenuItem menuItem, ShellIntegration.ShellExtension2[] children, nint handle, Interop.ShowModes.ShowMode type, MenuFlags.ItemFlags state)
        {
            _menuItem = menuItem;
            _children = children;
            _handle = handle;
            itemType = type;
            itemState = state;
        }
    }
}

namespace MenuDragDrop
{
    /// <summary>
    /// Holds state across one drag: DragEnter fills it, DragOver updates it, and DragDrop or
    /// DragLeave finish with it.
    /// </summary>
    public class DropTargetAdapter : Interop.DataObjectAdvisors.IDataObjectAdvisor
    {
        /// <summary>
        /// HRESULT values; S_FALSE is returned when the data object matches none of the three
        /// accepted types, and the sink is then not notified.
        /// </summary>
        private const int S_OK = 0;
        private const int S_FALSE = 1;

        // MK_LBUTTON | MK_RBUTTON | MK_MBUTTON
        private const int MouseButtonMask = 0x13;

        /// <summary>
        /// Receives OnItemActionStart on enter, OnItemActionEnd on over, OnComplete on leave and
        /// OnItemChanged on drop.
        /// </summary>
        internal ShellIntegration.ShellExtension2 dropSink;
        /// <summary>
        /// Effect the sink chose on the last enter or over, passed as the previous effect in the
        /// next args; reset to None after a drop.
        /// </summary>
        private System.Windows.Forms.DragDropEffects _currentEffect;
        /// <summary>
        /// Set by DragEnter and reused by DragOver, which does not read the data object again;
        /// stays null when DragEnter returned S_FALSE.
        /// </summary>
        private DragDropWrapper.ComDataObject _data;
        /// <summary>
        /// Mouse-button bits from the last enter or over, OR-ed back into the key state at drop.
        /// </summary>
        private int _buttonState;
        /// <summary>
        /// Top-level window under the cursor at the last enter or over; DragDrop looks it up again
        /// only while it is still zero.
        /// </summary>
        private nint _targetWindow;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal DropTargetAdapter(ShellIntegration.ShellExtension2 sink)
        {
            dropSink = sink;
            _currentEffect = System.Windows.Forms.DragDropEffects.None;
            _data = null;
            _targetWindow = IntPtr.Zero;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual unsafe int DragEnter(nint dataObject, uint keyState, nint point, uint* effect)
        {
            Geometry2.ScreenPoint pt = (Geometry2.ScreenPoint)
                System.Runtime.InteropServices.Marshal.PtrToStructure(
                        point, typeof(Geometry2.ScreenPoint));

            // The window directly under the point is walked up to its top-level ancestor, so the
            // sink gets the outer window rather than a child control.
            _targetWindow = Interop.NativeMethods.WindowFromPoint(pt);
            _targetWindow = WindowAutomation.WindowWatcher.GetTopLevelAncestor(_targetWindow);
            Interop.NativeMethods.GetClassNameText(_targetWindow);

            // Keeps only button bits, e.g. keyState 0x09 (left button plus Ctrl) gives 0x09 & 0x13
            // = 0x01.
            _buttonState = (int)keyState & MouseButtonMask;

            // Accepted shapes are checked in order: an existing ComDataObject is used as is, and
            // an IDataExchange or WinForms IDataObject is wrapped; anything else clears _data.
            object o = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(dataObject);
            if (o is DragDropWrapper.ComDataObject)
            {
                _data = o as DragDropWrapper.ComDataObject;
            }
            else if (o is Interop.DataTransfer.IDataExchange)
            {
                _data = new DragDropWrapper.ComDataObject(o as Interop.DataTransfer.IDataExchange);
            }
            else if (o is System.Windows.Forms.IDataObject)
            {
                _data = new DragDropWrapper.ComDataObject(o as System.Windows.Forms.IDataObject);
            }
            else
            {
                _data = null;
                return S_FALSE;
            }

            // The sink gets the unmasked keyState, screen coordinates, the proposed effect read
            // from *effect and the previous effect; it may change props.Effect.
            DragDropEvents.DragDropArgs props = new DragDropEvents.DragDropArgs(_data, (int)keyState, pt.X, pt.Y, (System.Windows.Forms.DragDropEffects)(int)*effect, _currentEffect, _targetWindow);
            dropSink.OnItemActionStart(props);

            *effect = (uint)(int)props.Effect;
            // The sink's choice is both returned to the caller through the pointer and remembered
            // for the next call.
            _currentEffect = props.Effect;

            return S_OK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        unsafe int Interop.DataObjectAdvisors.IDataObjectAdvisor.Advise(nint dataObject, uint keyState, Geometry2.ScreenPoint point, uint* effect)
        {
            // The point arrives by value, so its stack address is handed to DragEnter, which
            // copies it out with PtrToStructure; the address is valid only during this call.
            return DragEnter(dataObject, keyState, (System.IntPtr)(&point), effect);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        unsafe int Interop.DataObjectAdvisors.IDataObjectAdvisor.Unadvise(uint keyState, Geometry2.ScreenPoint point, uint* effect)
        {
            // Maps to DragOver, which takes no data object.
            return DragOver(keyState, (System.IntPtr)(&point), effect);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual unsafe int DragOver(uint keyState, nint point, uint* effect)
        {
            Geometry2.ScreenPoint pt = (Geometry2.ScreenPoint)
                System.Runtime.InteropServices.Marshal.PtrToStructure(
                        point, typeof(Geometry2.ScreenPoint));

            _targetWindow = Interop.NativeMethods.WindowFromPoint(pt);
            _targetWindow = WindowAutomation.WindowWatcher.GetTopLevelAncestor(_targetWindow);
            Interop.NativeMethods.GetClassNameText(_targetWindow);

            _buttonState = (int)keyState & MouseButtonMask;

            DragDropEvents.DragDropArgs props = new DragDropEvents.DragDropArgs(_data, (int)keyState, pt.X, pt.Y, (System.Windows.Forms.DragDropEffects)(int)*effect, _currentEffect, _targetWindow);
            dropSink.OnItemActionEnd(props);

            *effect = (uint)(int)props.Effect;
            _currentEffect = props.Effect;

            return S_OK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int Interop.DataObjectAdvisors.IDataObjectAdvisor.Reset()
        {
            // Maps to DragLeave.
            return DragLeave();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int DragLeave()
        {
            // The sink is notified before the wrapper's COM source is released.
            dropSink.OnComplete(EventArgs.Empty);

            // Releases only when a wrapper exists and holds a COM source.
            if (_data != null
                && _data.ComSource != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_data.ComSource);
            }

            return S_OK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        unsafe int Interop.DataObjectAdvisors.IDataObjectAdvisor.Describe(nint dataObject, uint keyState, Geometry2.ScreenPoint point, uint* effect)
        {
            // Maps to DragDrop.
            return DragDrop(dataObject, keyState, (System.IntPtr)(&point), effect);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual unsafe int DragDrop(nint dataObject, uint keyState, nint point, uint* effect)
        {
            Geometry2.ScreenPoint pt = (Geometry2.ScreenPoint)
                System.Runtime.InteropServices.Marshal.PtrToStructure(
                        point, typeof(Geometry2.ScreenPoint));

            // The data remembered from DragEnter is released and dropped first, because the drop
            // supplies its own data object.
            if (_data != null
                && _data.ComSource != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_data.ComSource);
                _data = null;
            }

            // Same three-way unwrap as DragEnter, but into a local; an unrecognised object returns
            // S_FALSE with the sink not called and _data already null.
            DragDropWrapper.ComDataObject data = null;
            object o = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(dataObject);
            if (o is DragDropWrapper.ComDataObject)
            {
                data = o as DragDropWrapper.ComDataObject;
            }
            else if (o is Interop.DataTransfer.IDataExchange)
            {
                data = new DragDropWrapper.ComDataObject(o as Interop.DataTransfer.IDataExchange);
            }
            else if (o is System.Windows.Forms.IDataObject)
            {
                data = new DragDropWrapper.ComDataObject(o as System.Windows.Forms.IDataObject);
            }
            else
            {
                return S_FALSE;
            }

            // Covers a drop with no earlier enter or over; otherwise the window from the last
            // DragOver is kept.
            if (_targetWindow == IntPtr.Zero)
            {
                _targetWindow = Interop.NativeMethods.WindowFromPoint(pt);
                _targetWindow = WindowAutomation.WindowWatcher.GetTopLevelAncestor(_targetWindow);
            }

            Interop.NativeMethods.GetClassNameText(_targetWindow);

            // Buttons remembered from DragOver are added back, e.g. _buttonState 0x01 and a drop
            // keyState of 0 give the sink 0x01.
            DragDropEvents.DragDropArgs props = new DragDropEvents.DragDropArgs(data, (int)keyState | _buttonState, pt.X, pt.Y, (System.Windows.Forms.DragDropEffects)(int)*effect, _currentEffect, _targetWindow);
            dropSink.OnItemChanged(props);

            *effect = (uint)(int)props.Effect;
            // Resets the effect and data so the next drag starts clean.
            _currentEffect = System.Windows.Forms.DragDropEffects.None;

            _data = null;

            if (!(o is System.Windows.Forms.IDataObject))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            }

            // An existing ComDataObject gets its COM streams released only after the sink has
            // handled the drop.
            if (o is DragDropWrapper.ComDataObject)
            {
                data.ReleaseComStreams();
            }

            return S_OK;
        }
    }
}

namespace MenuEvents
{
    public class MenuItemEventArgs : EventArgs
    {
        private App.NativeMenus.NativeMenuItem _menuItem;
        private int _index;

        public App.NativeMenus.NativeMenuItem MenuItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _menuItem; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public int GetIndex()
        {
            return _index;
        }

        /// <summary>
        /// Internal constructor, so only code in this assembly creates these args; values are
        /// stored without checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MenuItemEventArgs(App.NativeMenus.NativeMenuItem menuItem, int index)
        {
            _menuItem = menuItem;
            _index = index;
        }
    }
}
