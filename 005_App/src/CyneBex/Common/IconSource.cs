namespace CyneBex.Common
{
    /// <summary>
    /// Where the icon of a file extension comes from: the extension's class key (its ProgId) in
    /// the machine classes (kind 1) or in the user's classes (kind 2), a product icon (kind 3), or
    /// the extension alone (kind 0).
    /// </summary>
    public class IconSource
    {
        private string name;
        private string desc;
        private int nested;
        private string iconPath;
        private int iconIndex;
        private bool canEdit;

        public string GetName() => name;
        public void SetName(string value) => name = value;
        public string GetDesc() => desc;
        public void SetDesc(string value) => desc = value;
        public string GetSubKeyName() => desc;
        public string GetProgId() => desc;
        public int GetNested() => nested;
        public void SetNested(int value) => nested = value;
        public int GetKind() => nested;
        public void SetKind(int value) => nested = value;
        public string GetIconPath() => iconPath;
        public void SetIconPath(string value) => iconPath = value;
        public string GetIconLocation() => iconPath;
        public int GetIconIndex() => iconIndex;
        public void SetIconIndex(int value) => iconIndex = value;
        public bool GetCanEdit() => canEdit;
        public void SetCanEdit(bool value) => canEdit = value;
    }
}
