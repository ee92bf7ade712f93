using System.Drawing;

namespace CyneBex.Common
{
    /// <summary>
    /// One entry of the document template menu.
    /// </summary>
    public class ActionEntry
    {
        private string name;
        private Image icon;
        private ActionKind kind;

        public string GetName() => name;
        public void SetName(string value) => name = value;
        public Image GetIcon() => icon;
        public void SetIcon(Image value) => icon = value;
        public ActionKind GetKind() => kind;
        public void SetKind(ActionKind value) => kind = value;
    }
}
