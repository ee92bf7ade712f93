using StyleTargetKinds;

namespace ShortcutItems
{
    /// <summary>
    /// An item to be given an icon from a file; a locked one always gets the icon extracted into
    /// a file of its own.
    /// </summary>
    public class ShortcutItem
    {
        private ItemType kind;
        private bool isLocked;

        public string Path { get; set; }

        public string IconPath { get; set; }

        public ItemType GetKind() => kind;
        public void SetKind(ItemType value) => kind = value;
        public void SetIsLocked(bool value) => isLocked = value;
        public bool AsApiBmp() => isLocked;
    }
}
