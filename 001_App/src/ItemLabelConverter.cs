/*
 * Picks a resource key name for an item's label text. ExtendedFile values are refreshed and keyed
 * by file state, ImageIdItem values are keyed by icon type, and any other non-null value gets
 * "Foreground"; null passes through unchanged. The key string itself is returned, and the state
 * mapping matches the one ItemBadgeConverter uses.
 */
using System;
using StyledPathRecords;
using ExtendedFiles;
using FileRecords;
using OverlayPathRecords;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;


public class ItemLabelConverter
: IValueConverter
{
    public static ItemLabelConverter Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get 
        {
            if (ItemLabelConverter.instance == null) 
            {
                ItemLabelConverter.instance = new ItemLabelConverter();
            }
            return ItemLabelConverter.instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { ItemLabelConverter.instance = value; }
    }
    private static ItemLabelConverter instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value == null) 
        {
            return value;
        }
        string resourceKey = "Foreground";
        // ExtendedFile is checked before ImageIdItem, so a value that matches both is keyed by
        // state.
        if (value is ExtendedFile) 
        {
            resourceKey = ByExtendedFile(value as ExtendedFile);
        }
        else if (value is ImageIdItem) 
        {
            resourceKey = ByIconType(value as ImageIdItem);
        }
        return resourceKey;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ByIconType(ImageIdItem item)
    {
        string resourceKey = "Foreground";
        // Only these four icon types change the key. For example, a temp-directory item and an
        // app-directory item share "DirectoryMenuText", while an unlisted type falls back to
        // "Foreground".
        switch (item.GetIconType()) 
        {
            case IconType2.Image:
            resourceKey = "MenuTextForeground";
            break;
            case IconType2.Uninstall:
            resourceKey = "UninstallMenuText";
            break;
            case IconType2.TempDirectory:
            resourceKey = "DirectoryMenuText";
            break;
            case IconType2.AppDirectory:
            resourceKey = "DirectoryMenuText";
            break;
        }
        return resourceKey;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ByExtendedFile(ExtendedFile file)
    {
        string resourceKey = "Foreground";
        // Convert's type test already excludes null, so this guard only matters if the method is
        // called some other way.
        if (file == null) 
        {
            return resourceKey;
        }
        // Refresh runs before GetState, so the state is read after the item is updated.
        ExtendedFileHelper.Refresh(file);
        FileState state = ((RecordItem)file).GetState();
        switch (state) 
        {
            case FileState.Unknown:
            resourceKey = "DirectoryMenuText";
            break;
            case FileState.Directory:
            resourceKey = "DirectoryMenuText";
            break;
            case FileState.File:
            resourceKey = "Foreground";
            break;
            case FileState.Drive:
            resourceKey = "DirectoryMenuText";
            break;
        }
        return resourceKey;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
