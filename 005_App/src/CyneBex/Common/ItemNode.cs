using System.Collections.Generic;

namespace CyneBex.Common
{
    /// <summary>
    /// A node of the template tree: the root, a template type (a folder) or a template (a file).
    /// </summary>
    public class ItemNode
    {
        private string name;
        private string note;
        private string path;
        private string templatePath;
        private int state;
        private bool enabled = true;
        private ItemKindFlags kindFlags = ItemKindFlags.All;
        private List<ItemNode> children = new List<ItemNode>();
        private int id;
        private int appType;
        private string color;
        private string iconPath;

        /// <summary>
        /// The file whose icon the node shows, and the application whose icon it shows when no
        /// file is set.
        /// </summary>
        public string FilePath { get; set; }
        public string AppPath { get; set; }

        public string GetName() => name;
        public void SetName(string value) => name = value;
        public string GetNote() => note;
        public void SetNote(string value) => note = value;
        public string GetPath() => path;
        public void SetPath(string value) => path = value;
        public string GetTemplatePath() => templatePath;
        public void SetTemplatePath(string value) => templatePath = value;
        public int GetState() => state;
        public void SetState(int value) => state = value;
        public bool IsEnabled() => enabled;
        public void SetEnabled(bool value) => enabled = value;
        public ItemKindFlags GetKindFlags() => kindFlags;
        public void SetKindFlags(ItemKindFlags value) => kindFlags = value;
        public List<ItemNode> GetChildren() => children;
        public int GetId() => id;
        public void SetId(int value) => id = value;
        public int GetIndex() => id;
        public void SetIndex(int value) => id = value;
        public int GetAppType() => appType;
        public void SetAppType(int value) => appType = value;
        public string GetColor() => color;
        public void SetColor(string value) => color = value;
        public string GetIconPath() => iconPath;
        public void SetIconPath(string value) => iconPath = value;
        public bool IconActive() => enabled;
    }
}
