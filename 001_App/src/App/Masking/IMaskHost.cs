using System.Windows;

namespace App.Masking
{
    /// <summary>
    /// What a selection canvas reports to the control it sits on.
    /// </summary>
    public interface IMaskHost
    {
        void OnShowMaskFinished(Rect selection);

        void ClipSnapshot(Rect selection);
    }
}
