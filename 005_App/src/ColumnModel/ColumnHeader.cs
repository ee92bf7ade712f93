/*
 * Holds the settings of one list column: caption, width, alignment, sort direction, visibility,
 * icon, flags, a text tag and identity values. Each value is a plain field read and written
 * through get/set pairs or properties, with no checks or change events, so callers keep the values
 * consistent themselves. Several fields are internal, so code in the same assembly can set them
 * directly without going through the setters.
 */
using System;
using Alignment;
using ItemFlags2;


namespace ColumnModel
{
    public class ColumnHeader
    {
        private bool visible;
        private ColumnAlignment alignment;
        internal Guid Identifier;
        private string name;
        internal int Order;
        private SortDirection sortDirection;
        private int width;
        internal int Position;
        internal ItemIcon Icon;
        internal ColumnFlags Flags;
        internal string Tag;

        /// <summary>
        /// Order and Position start at -1, so Index reads -1 until code in the assembly assigns a
        /// position. Icon is left at its default value.
        /// </summary>
        public ColumnHeader(string name)
        {
            Tag = string.Empty;
            this.name = name;
            alignment = ColumnAlignment.Left;
            sortDirection = default(SortDirection);
            Identifier = Guid.Empty;
            Order = -1;
            width = 40;
            visible = true;
            Position = -1;
            Flags = ColumnFlags.None;
        }

        public string GetTag()
        {
            return Tag;
        }

        public void SetTag(string tag)
        {
            Tag = tag;
        }

        /// <summary>
        /// Read-only view of the internal Position field; it has no setter of its own.
        /// </summary>
        public int Index => Position;

        public ItemIcon GetIcon()
        {
            return Icon;
        }

        public void SetIcon(ItemIcon icon)
        {
            Icon = icon;
        }

        public ColumnAlignment GetAlignment()
        {
            return alignment;
        }

        public void SetAlignment(ColumnAlignment value)
        {
            alignment = value;
        }

        public Guid GetIdentifier()
        {
            return Identifier;
        }

        public void SetIdentifier(Guid identifier)
        {
            Identifier = identifier;
        }

        public int GetOrder()
        {
            return Order;
        }

        public void SetOrder(int order)
        {
            Order = order;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public bool GetVisible()
        {
            return visible;
        }

        public void SetVisible(bool value)
        {
            visible = value;
        }

        public SortDirection GetSortDirection()
        {
            return sortDirection;
        }

        public void SetSortDirection(SortDirection value)
        {
            sortDirection = value;
        }

        public int Width
        {
            get => width;
            // Stored as given with no range check, so zero or negative widths are kept.
            set => width = value;
        }

        public ColumnFlags GetFlags()
        {
            return Flags;
        }

        public void SetFlags(ColumnFlags flags)
        {
            Flags = flags;
        }
    }
}
