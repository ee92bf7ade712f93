/*
 * Turns a bound item into the icon of its folder. Only ImageIdItem values are handled: the item's
 * folder path, read through RecordItem, goes to ImageLoader.LoadIcon, and BitmapSourceFactory
 * wraps the result. Null or any other type yields a null image source, so the bound image shows
 * nothing.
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

using System.Windows.Media;

public class FolderIconConverter
    : IValueConverter
{
    public static FolderIconConverter Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get 
        {
            if (FolderIconConverter.instance == null) 
            {
                FolderIconConverter.instance = new FolderIconConverter();
            }
            return FolderIconConverter.instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { FolderIconConverter.instance = value; }
    }
    private static FolderIconConverter instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        ImageSource? image = null;
        if (value == null) 
        {
            return image;
        }
        if (!(value is ImageIdItem item)) 
        {
            return image;
        }
        // The cast assumes each ImageIdItem is also a RecordItem. One that is not throws
        // InvalidCastException here, because no catch surrounds this call.
        image = BitmapSourceFactory.Create(ImageLoader.LoadIcon(((RecordItem)item).GetFolderPath(), true));
        return image;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
