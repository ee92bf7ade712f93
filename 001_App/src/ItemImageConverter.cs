/*
 * Produces the picture shown for a bound item, choosing a source by the item's concrete type.
 * ExtendedFile items use an explicit image path or a tinted icon, FileRecord items load their
 * image file, and ImageIdItem items take a stock system icon. Any exception in these paths is
 * swallowed and the binding receives null, as it also does for null or non-RecordItem values. The
 * type tests run in order, so an item that matches an earlier type never reaches a later branch.
 */
using System;
using StyledPathRecords;
using ExtendedFiles;
using FileRecords;
using OverlayPathRecords;
using ColorStringHelpers;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using System.Windows.Media;
using System.Drawing;

public class ItemImageConverter
    : IValueConverter
{
    public static ItemImageConverter Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get 
        {
            if (ItemImageConverter.instance == null) 
            {
                ItemImageConverter.instance = new ItemImageConverter();
            }
            return ItemImageConverter.instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { ItemImageConverter.instance = value; }
    }
    private static ItemImageConverter instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        ImageSource? image = null;
        if (value == null) 
        {
            return image;
        }
        if (!(value is RecordItem item)) 
        {
            return image;
        }
        // Because the catch is empty, a malformed icon index or a failed load shows no image
        // instead of breaking the binding.
        try 
        {
            if (item is ExtendedFile) 
            {
                image = this.GetExtendedFileImage(item as ExtendedFile);
            }
            else if (item is FileRecord) 
            {
                image = this.GetFileRecordImage(item as FileRecord);
            }
            else if (item is ImageIdItem) 
            {
                image = this.GetImageIdImage(item as ImageIdItem);
            }
        }
        catch (Exception)
        {
        }
        return image;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ImageSource? GetFileRecordImage(FileRecord record)
    {
        ImageSource? image = null;
        string imagePath = ((IPathSource)record).GetImagePath();
        // A null or empty path, or one that names no existing file, gives null.
        if (!string.IsNullOrEmpty(imagePath)) 
        {
            if (!File.Exists(imagePath)) 
            {
                return image;
            }
            // Load fills the source from imagePath before IconExtractor converts its data.
            FileBitmapSource source = new FileBitmapSource("");
            ((IImageData)source).Load(imagePath);
            image = BitmapSourceFactory.Create(IconExtractor.ToImage((IImageData)source));
            return image;
        }
        return image;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ImageSource? GetExtendedFileImage(ExtendedFile file)
    {
        ImageSource? image = null;
        string imagePath = ((IPathSource)file).GetImagePath();
        // An explicit image path wins outright, and the colour and icon settings are consulted
        // only when it is empty.
        if (!string.IsNullOrEmpty(imagePath)) 
        {
            return BitmapSourceFactory.Create(BitmapLoader.Load(imagePath));
        }
        string hexColor = ((IPathSource)file).GetColor();
        if (string.IsNullOrEmpty(hexColor)) 
        {
            return image;
        }
        System.Drawing.Color color = ColorConverter2.FromHex(hexColor);
        if (color == System.Drawing.Color.Transparent) 
        {
            return null;
        }
        string iconSetting = file.GetIconLocation();
        if (string.IsNullOrEmpty(iconSetting)) 
        {
            return image;
        }
        bool hasCustomIcon = !string.IsNullOrEmpty(file.GetCustomIcon());
        IconLocation? location = null;
        // With a custom icon, the setting is read as "path|index": for example, "icons.dll|3"
        // gives FilePath icons.dll and Index 3. Any other number of parts leaves location empty,
        // and a non-numeric index throws and is caught in Convert. Without a custom icon, the
        // default location is used and the setting's text is ignored.
        if (hasCustomIcon) 
        {
            string[] parts = iconSetting.ToString().Split(new char[]{'|'});
            if (parts.Length == 2) 
            {
                location = new IconLocation{
                    FilePath = parts[0], 
                    Index = System.Convert.ToInt32(parts[1])
                };
            }
        }
        else
        {
            location = DefaultIconLocator.GetDefault();
        }
        if (!location.HasValue) 
        {
            return image;
        }
        string folder = ((RecordItem)file).GetFolderPath();
        string iconPath = location.Value.FilePath;
        // A path that does not exist as given is retried against the item's folder, and if neither
        // form exists the result is null.
        if (!File.Exists(iconPath)) 
        {
            iconPath = Path.Combine(folder, iconPath);
        }
        if (!File.Exists(iconPath)) 
        {
            return image;
        }
        IImageData? iconData = IconLoader.Load(new IconLocation{FilePath = iconPath, Index = location.Value.Index});
        System.Drawing.Bitmap? bitmap = null;
        if (iconData != null) 
        {
            bitmap = IconExtractor.ExtractIcon(iconData, 48).ToBitmap();
        }
        if (bitmap == null) 
        {
            return image;
        }
        // The extracted bitmap is tinted with the colour parsed above, so each hex setting yields
        // a differently coloured copy of the same icon.
        image = BitmapSourceFactory.Create(ImageFilters.BitmapColorizer.Tint(bitmap, color));
        return image;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ImageSource? GetImageIdImage(ImageIdItem item)
    {
        return BitmapSourceFactory.Create(SystemIcons.GetIcon(item.GetIconType()));
    }
}
