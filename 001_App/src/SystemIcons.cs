using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OverlayIconLibrary;

/// <summary>
/// The overlay icons of the icon library, kept by Common's AppIcons under the icon type's number.
/// </summary>
public static class SystemIcons
{
    public static Icon GetIcon(IconType2 type) => AppIcons.GetIcon((IconId)type);

    public static void SaveIcon(IconType2 type, Icon icon) => AppIcons.SetIcon((IconId)type, icon);

    public static void DelIcon(IconType2 type) => AppIcons.RemoveIcon((IconId)type);

    public static IconType2 GetUnusedIconType(IEnumerable<IconType2> types) => (IconType2)AppIcons.FindUnusedId(types.Select(type => (IconId)type));

    public static void StartRepair() => AppIcons.Initialize();
}
