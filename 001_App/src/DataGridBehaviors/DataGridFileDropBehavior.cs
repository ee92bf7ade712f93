/*
 * Wires a DataGrid so that double-clicking a row opens its record's path, dropped files go to a
 * callback, and clicking one particular template column header sorts the rows by two fixed
 * properties. The static Attach creates an instance whose constructor registers every handler on
 * the grid. Row double-click handlers are added as rows load and removed as they unload. Header
 * clicks end in ApplySort, which can also be called directly for any column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DataGridBehaviors
{
    /// <summary>
    /// 文件海报的网格事件管理器
    /// </summary>
    public class DataGridFileDropBehavior
    {
        /// <summary>
        /// Receives the full path of a double-clicked row's record, and only after that path is
        /// found to exist.
        /// </summary>
        private Action<String> action;
        /// <summary>
        /// Receives all dropped file paths as a list; when null, the grid does not accept drops.
        /// </summary>
        private Action<List<String>> dragaction;
        /// <summary>
        /// The grid this instance was attached to, used to ignore header clicks from columns of
        /// other grids.
        /// </summary>
        private DataGrid dataGrid;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Attach(DataGrid a, Action<string> b, Action<List<String>> c = null)
        {
            // The instance is not stored anywhere; it stays alive only through the event handlers
            // it registers on the grid.
            new DataGridFileDropBehavior(a, b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataGridFileDropBehavior(DataGrid a, Action<string> b, Action<List<String>> c)
        {
            dataGrid = a;
            action = b;
            dragaction = c;
            // Dropping is enabled only when a drop callback is given; the row and header handlers
            // below are registered either way.
            if (c != null)
            {
                a.AllowDrop = true;
                a.Drop += new DragEventHandler(OnDrop);
            }

            a.LoadingRow += new EventHandler<DataGridRowEventArgs>(OnLoadingRow);
            a.UnloadingRow += new EventHandler<DataGridRowEventArgs>(OnUnloadingRow);

            // Header clicks bubble up to this grid; the column check in OnColumnHeaderClick
            // keeps each instance to its own grid's columns.
            a.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));

            WindowManagement.WindowManager.DisableRowAddDelete(a);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDrop(object a, DragEventArgs b)
        {
            if (!b.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            var paths = (string[])b.Data.GetData(DataFormats.FileDrop);
            if (this.dragaction != null && paths != null)
            {
                // The callback is queued onto the application dispatcher from a background task,
                // so it runs on the UI thread after this Drop handler has returned.
                new System.Threading.Tasks.Task(delegate {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        this.dragaction(paths.ToList());
                    }));
                }).Start();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRowDoubleClick(object a, MouseButtonEventArgs b)
        {
            DataGridRow d = a as System.Windows.Controls.DataGridRow;
            if (d == null)
            {
                return;
            }
            var item = d.DataContext as StyledPathRecords.RecordItem;
            if (item == null)
            {
                return;
            }
            var path = item.GetPath();
            // A record whose path is neither an existing file nor an existing directory shows a
            // warning and never reaches the callback.
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                Dialogs2.MessageBoxHelper.ShowWithIcon(App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotOpenNoExitPath), MessageEnums.MessageIcon.Warning);
                return;
            }
            if (this.action != null)
            {
                this.action(path);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnColumnHeaderClick(object a, RoutedEventArgs b)
        {
            var item = b.OriginalSource as DataGridColumnHeader;
            if (item == null)
            {
                return;
            }

            var ds = item.Column as DataGridTemplateColumn;
            if (ds == null)
            {
                return;
            }

            if (!this.dataGrid.Columns.Contains(ds))
            {
                return;
            }

            // Only the template column tagged with this specific sort name is handled here; clicks
            // on other headers are left alone.
            if (Sorting.SortNameBehavior.GetSortName(ds) != ResourceStrings.StringTable.dlkG5CVw4QA(5486))
            {
                return;
            }

            var dd = new List<string>() { ResourceStrings.StringTable.dlkG5CVw4QA(5500), ResourceStrings.StringTable.dlkG5CVw4QA(5522) };

            // Toggles direction: an unsorted column starts Ascending, and XOR with Descending
            // (value 1) turns Ascending (0) into Descending and Descending back into Ascending.
            var d = ListSortDirection.Ascending;
            if (ds.SortDirection != null)
            {
                d = ds.SortDirection.Value;
                d ^= ListSortDirection.Descending;
            }

            ApplySort(ds, this.dataGrid, dd.ToArray(), d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplySort(DataGridColumn a, DataGrid b, String[] c, ListSortDirection d = ListSortDirection.Ascending)
        {
            // Replaces any previous sort: each name in c becomes a sort key in array order, all
            // with direction d, so the first name is primary and later names break ties.
            b.Items.SortDescriptions.Clear();
            foreach (var item in c)
            {
                b.Items.SortDescriptions.Add(new SortDescription(item, d));
            }
            // Clears the arrow on every column so that only column a shows a sort direction
            // afterwards.
            foreach (var item in b.Columns)
            {
                item.SortDirection = null;
            }
            a.SortDirection = d;
            b.CurrentColumn = a;
            b.Items.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoadingRow(object a, DataGridRowEventArgs b)
        {
            b.Row.MouseDoubleClick += new MouseButtonEventHandler(this.OnRowDoubleClick);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUnloadingRow(object a, DataGridRowEventArgs b)
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in OnLoadingRow.
            b.Row.MouseDoubleClick -= new MouseButtonEventHandler(this.OnRowDoubleClick);
        }
    }
}
