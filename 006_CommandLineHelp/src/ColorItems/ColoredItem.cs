using System.Drawing;
using StyleTargetKinds;

namespace ColorItems
{
    /// <summary>
    /// An item to be given a colour.
    /// </summary>
    public class ColoredItem
    {
        private ItemType kind;

        public string Path { get; set; }

        public Color Color { get; set; }

        public bool VipEffect { get; set; }

        public ItemType GetKind() => kind;
        public void SetKind(ItemType value) => kind = value;
    }
}
