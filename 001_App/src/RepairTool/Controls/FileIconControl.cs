using System.Windows.Controls;

namespace RepairTool.Controls
{
    /// <summary>
    /// An on/off switch of the repair tool and the settings page.
    /// </summary>
    public class FileIconControl : CheckBox
    {
    }
}
