using System.Drawing;
using RBIASwnXBVBV0Qwno7q;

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
