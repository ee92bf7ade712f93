using System;

namespace FileSystemStructs
{
    /// <summary>
    /// The names under which the native menu items read and write the MENUITEMINFO fields.
    /// </summary>
    internal partial struct MenuItemInfo
    {
        internal uint Size { get => cbSize; set => cbSize = value; }
        internal uint Mask { get => fMask; set => fMask = value; }
        internal uint Type { get => fType; set => fType = value; }
        internal uint State { get => fState; set => fState = value; }
        internal uint Id { get => wID; set => wID = value; }
        internal IntPtr SubMenuHandle { get => hSubMenu; set => hSubMenu = value; }
        internal string TypeData { get => dwTypeData; set => dwTypeData = value; }
    }
}
