/*
 * Chooses a resource key name for an item's colour from its file state. Convert first refreshes
 * the item with the helper that matches its type, ExtendedFileHelper for ExtendedFile and
 * FileHelper for other RecordItem values, so ByState reads GetState after that update. ByState
 * then maps the state to a key, and the key string itself is returned rather than a brush.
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


public class ItemBadgeConverter
    : IValueConverter
{
    public static ItemBadgeConverter Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get 
        {
            if (ItemBadgeConverter.instance == null) 
            {
                ItemBadgeConverter.instance = new ItemBadgeConverter();
            }
            return ItemBadgeConverter.instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { ItemBadgeConverter.instance = value; }
    }
    private static ItemBadgeConverter instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value == null) 
        {
            return value;
        }
        // ExtendedFile is tested first, so it gets its own refresh even if it also derives from
        // RecordItem.
        if (value is ExtendedFile file)
        {
            ExtendedFileHelper.Refresh(file);
        }
        else if (value is RecordItem record) 
        {
            FileHelper.Refresh(record);
        }
        // A value that is not a RecordItem becomes null here, and ByState then returns the default
        // "Foreground".
        return ByState(value as RecordItem);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ByState(RecordItem record)
    {
        string resourceKey = "Foreground";
        if (record == null) 
        {
            return resourceKey;
        }
        FileState state = record.GetState();
        // Unknown, Directory and Drive share "DirectoryMenuText", while File and any state not
        // listed keep "Foreground".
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
