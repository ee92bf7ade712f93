using System.Windows.Controls;

namespace RepairTool.Controls
{
    /// <summary>
    /// The check box of the repair tool's Windows 11 page and the settings page.
    /// </summary>
    public class FileIconControl : CheckBox
    {
    }
}
