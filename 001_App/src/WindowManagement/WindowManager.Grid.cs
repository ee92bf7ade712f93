using System.Windows.Controls;

namespace WindowManagement
{
    /// <summary>
    /// The record pages' grids.
    /// </summary>
    public partial class WindowManager
    {
        /// <summary>
        /// A record grid lists the kept records only: rows are removed through the page's remove
        /// command (which rewrites the record file) and no record is added from the program, so the
        /// grid itself neither adds nor deletes rows.
        /// </summary>
        public static void DisableRowAddDelete(DataGrid grid)
        {
            grid.CanUserAddRows = false;
            grid.CanUserDeleteRows = false;
        }
    }
}
