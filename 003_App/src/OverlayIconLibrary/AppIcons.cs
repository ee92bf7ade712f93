using ResourceStrings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using IconStorage;

namespace OverlayIconLibrary
{
    /// <summary>
    /// 应用图标
    /// </summary>
    public class AppIcons
    {
        /// <summary>
        /// Points at a single icon-library file that is created from the built-in archive when it
        /// is missing. Every edit through SetIcon or RemoveIcon rewrites this same file.
        /// </summary>
        public static string DataFilePath;

        private static IconLibrary iconLibrary;
        private static bool isArchive;
        private static bool useBuiltIn;
        private static Dictionary<int, string> iconNames = null;
        private static bool initialized;

        static AppIcons()
        {
            // The static constructor runs Initialize, so the first touch of AppIcons already reads
            // this file. If loading fails, iconLibrary stays null and SetIcon and RemoveIcon
            // silently do nothing.
            DataFilePath = Path.Combine(PathLocations.DataDirectory, StringTable.GetString(41344));
            isArchive = true;
            useBuiltIn = false;
            initialized = false;
            Initialize();
        }
        public static void Initialize()
        {
            // If an earlier attempt threw, initialized is still false, so calling this again
            // retries both steps.
            if (initialized)
            {
                // 如果已经初始化，直接返回，避免重复操作
                return;
            }
            try
            {
                // The names table is built before loading so that GetIconName works even if the
                // library file cannot be read.
                BuildIconNames();
                LoadLibrary();
                initialized = true;
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex, "读取图标配置文件异常，使用【彩色】主题内置图标");
            }
        }

        /// <summary>
        /// 初始化图标标识与图标键的对应表
        /// </summary>
        private static void BuildIconNames()
        {
            // Ids 1 to 15 are added in ascending order. FindUnusedId depends on this enumeration
            // order to return the lowest free id.
            iconNames = new Dictionary<int, string>();
            iconNames.Add(1, StringTable.GetString(41404));
            iconNames.Add(2, StringTable.GetString(41444));
            iconNames.Add(3, StringTable.GetString(41488));
            iconNames.Add(4, StringTable.GetString(41530));
            iconNames.Add(5, StringTable.GetString(41576));
            iconNames.Add(6, StringTable.GetString(41624));
            iconNames.Add(7, StringTable.GetString(41668));
            iconNames.Add(8, StringTable.GetString(41718));
            iconNames.Add(9, StringTable.GetString(41758));
            iconNames.Add(10, StringTable.GetString(41802));
            iconNames.Add(11, StringTable.GetString(41842));
            iconNames.Add(12, StringTable.GetString(41882));
            iconNames.Add(13, StringTable.GetString(41922));
            iconNames.Add(14, StringTable.GetString(41962));
            iconNames.Add(15, StringTable.GetString(42002));
        }

        /// <summary>
        /// 加载图标库文件，如果不存在就从内置资源生成一份
        /// </summary>
        public static void LoadLibrary()
        {
            // If the path does not exist, the built-in archive is written there first. A directory
            // with this name is not a file, so the extraction would then fail.
            string @string = DataFilePath;
            if (!File.Exists(@string))
            {
                ExtractDefaultLibrary(DataFilePath);
            }
            IconLibrary library = new IconLibrary();
            library.LoadFromFile(@string);
            iconLibrary = library;
        }

        private static void ExtractDefaultLibrary(string path)
        {
            byte[] text = ResourceLoader.Load<byte[]>("CyneBex.Resources.TrayIcons.Aero.IconTheme.zip");

            // FileMode.Create truncates any existing file so that none of its old bytes remain
            // after the archive.
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(text, 0, text.Length);
                fs.Flush();
            }
        }

        /// <summary>
        /// 增加图标主题
        /// </summary>
        /// <param name="itc"></param>
        /// <param name="icon"></param>
        public static void SetIcon(IconId itc, Icon icon)
        {
            if (iconLibrary != null)
            {
                IconItem item = null;
                string iconKey = GetIconName(itc);

                // Replacing an icon reuses the matching entry after clearing its images, so each
                // key keeps at most one entry in the library.
                IconItem ico = FindIcon(iconLibrary, iconKey);
                if (ico != null)
                {
                    ico.ClearImages();
                    item = ico;
                }

                if (item == null)
                {
                    item = new IconFile(iconKey);
                    ((List<IconItem>)iconLibrary).Add(item);
                }

                // Whether LoadFromStream reads from the stream's current position, which is the
                // end after Save, depends on IconLibrary.
                MemoryStream memoryStream = new MemoryStream();
                icon.Save(memoryStream);
                item.LoadFromStream(memoryStream);
                item.SetName(iconKey);
                // Each change is written back to disk at once, as a zip archive.
                SaveLibrary();
            }
        }
        private static void SaveLibrary()
        {
            iconLibrary.Save(DataFilePath, StorageFormat.Zip);
        }
        /// <summary>
        /// 移除图标主题
        /// </summary>
        /// <param name="itc"></param>
        public static void RemoveIcon(IconId itc)
        {
            if (iconLibrary != null)
            {
                string iconKey = GetIconName(itc);

                IconItem ico = FindIcon(iconLibrary, iconKey);
                if (ico != null)
                {
                    ((List<IconItem>)iconLibrary).Remove(ico);
                    SaveLibrary();
                }
            }
        }

        /// <summary>
        /// Sets isArchive and useBuiltIn as a side effect. useBuiltIn is only ever set to true, so
        /// after the first miss every later lookup goes to the built-in icons.
        /// </summary>
        private static string ResolveDataPath()
        {
            string text = DataFilePath;
            if (File.Exists(text))
            {
                isArchive = true;
            }
            else if (Directory.Exists(text))
            {
                isArchive = false;
            }
            else
            {
                useBuiltIn = true;
            }
            return text;
        }

        /// <summary>
        /// 获取空闲的图标标识编号
        /// </summary>
        /// <param name="excludes"></param>
        /// <returns></returns>
        public static IconId FindUnusedId(IEnumerable<IconId> excludes)
        {
            // Returns the first id in the table not found in excludes. If all 15 are taken, the
            // result is IconId.None.
            foreach (var item in iconNames)
            {
                var itc = (IconId)item.Key;
                if (!excludes.Contains(itc))
                {
                    return itc;
                }
            }
            return IconId.None;
        }

        /// <summary>
        ///获取系统图标规则表 key值转换
        /// </summary>
        /// <param name="itc"></param>
        /// <returns></returns>
        public static string GetIconName(IconId itc)
        {
            int itc2 = (int)itc;
            if (iconNames == null)
            {
                BuildIconNames();
            }
            // Unknown ids fall back to their number as text; for example, id 20 gives the key
            // "20".
            if (iconNames.Keys.Contains<int>(itc2))
            {
                return iconNames[itc2];
            }
            return itc2.ToString();
        }

        /// <summary>
        /// 通过图标键获取匹配的图标
        /// </summary>
        /// <param name="library"></param>
        /// <param name="iconKey"></param>
        /// <returns></returns>
        private static IconItem FindIcon(IconLibrary library, string iconKey)
        {
            if (library == null)
            {
                return null;
            }
            // The key match ignores case. An entry with a null name would throw here.
            return library.FirstOrDefault(item => item.GetName().ToUpper() == iconKey.ToUpper());
        }
        /// <summary>
        /// 根据路径获取图标标识
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static IconId GetIconId(string path)
        {
            IconRecord record = IconRegistry.ReadRecord(path);
            if (record == null)
            {
                return IconId.None;
            }
            return record.IconId;
        }

        /// <summary>
        /// 获取图标在图标菜单中对应真实顺序索引
        /// </summary>
        /// <param name="itc"></param>
        /// <returns></returns>
        public static int ToIndex(IconId itc)
        {
            // Ids start at 1 and menu indexes at 0, so id 1 maps to index 0. IconId.None gives the
            // value of None minus one.
            return (int)(itc - 1);
        }
        /// <summary>
        /// 加载图标库中的图标，如果读取不到就使用内置图标
        /// </summary>
        /// <param name="itc"></param>
        /// <returns></returns>
        public static Icon GetIcon(IconId itc)
        {
            Icon result = null;
            try
            {
                string path = ResolveDataPath();
                string iconKey = GetIconName(itc);
                bool fallBack = useBuiltIn;
                if (!useBuiltIn)
                {
                    // A missing icon in the user library switches this lookup to the built-in
                    // archive.
                    result = ReadIcon(path, iconKey);
                    if (result == null)
                    {
                        isArchive = true;
                        fallBack = true;
                    }
                }
                if (fallBack)
                {
                    result = GetBuiltInIcon(iconKey);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex, "获取图标异常");
            }
            return result;
        }

        /// <summary>
        /// 是否当前图标
        /// </summary>
        /// <param name="path">图标头路径</param>
        /// <param name="itc">桌面图标标识</param>
        /// <returns></returns>
        public static bool TryReadIcon(string path, IconId itc)
        {
            bool result;
            try
            {
                result = IconRegistry.IsCurrentIcon(path, itc);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex, "获取图标状态异常");
                result = false;
            }
            return result;
        }

        public static Bitmap GetBitmap(IconId itc)
        {
            string text = ResolveDataPath();
            Bitmap result = null;
            string iconKey = GetIconName(itc);
            // Unlike GetIcon, this does not fall back to the built-in icons when the user library
            // has no entry, and it has no catch.
            if (useBuiltIn)
            {
                result = GetBuiltInBitmap(iconKey);
            }
            else
            {
                result = ReadBitmap(text, iconKey);
            }
            return result;
        }

        private static Bitmap GetBuiltInBitmap(string iconKey)
        {
            Bitmap result = null;
            if (isArchive)
            {
                if (!string.IsNullOrEmpty(iconKey))
                {
                    IconItem iconItem = FindBuiltInIcon(iconKey);
                    if (iconItem != null)
                    {
                        // Built-in bitmaps are produced at 48 pixels. ReadBitmap resizes user
                        // icons to the same size.
                        result = BitmapConverter.ToBitmap(iconItem, 48);
                    }
                }
            }
            else
            {
                // Without an archive, iconKey itself is used as the resource name.
                Icon icon = ResourceLoader.Load<Icon>(iconKey);
                if (icon != null)
                {
                    result = icon.ToBitmap();
                }
            }
            return result;
        }

        private static Icon GetBuiltInIcon(string iconKey)
        {
            Icon result = null;
            if (isArchive)
            {
                if (!string.IsNullOrEmpty(iconKey))
                {
                    IconItem iconItem = FindBuiltInIcon(iconKey);
                    if (iconItem != null)
                    {
                        result = iconItem.ToIcon();
                    }
                }
            }
            else
            {
                result = ResourceLoader.Load<Icon>(iconKey);
            }
            return result;
        }

        private static IconItem FindBuiltInIcon(string iconKey)
        {
            IconLibrary library = new IconLibrary();
            // The embedded archive is read again on every call; nothing is cached.
            byte[] text = ResourceLoader.Load<byte[]>("CyneBex.Resources.TrayIcons.Aero.IconTheme.zip");
            using (MemoryStream stream = new MemoryStream())
            {
                // The stream position is left at the end after Write. Whether LoadFromStream
                // rewinds depends on IconLibrary.
                stream.Write(text, 0, text.Length);
                library.LoadFromStream(stream);
                return FindIcon(library, iconKey);
            }
        }

        private static Icon ReadIcon(string path, string iconKey)
        {
            Icon result = null;
            IconItem iconItem = ReadIconItem(path, iconKey);
            if (iconItem != null)
            {
                result = iconItem.ToIcon();
            }
            return result;
        }

        private static Bitmap ReadBitmap(string path, string iconKey)
        {
            Bitmap result = null;
            IconItem iconItem = ReadIconItem(path, iconKey);
            if (iconItem != null)
            {
                result = BitmapConverter.ToResizedBitmap(iconItem, 48);
            }
            return result;
        }

        private static IconItem ReadIconItem(string path, string iconKey)
        {
            IconItem result = null;
            if (isArchive)
            {
                // The file is opened on every read, and FileMode.Open throws if it has been
                // removed since ResolveDataPath ran.
                using (FileStream stream = new FileStream(path, FileMode.Open))
                {
                    IconLibrary library = new IconLibrary();
                    library.LoadFromStream(stream);
                    result = FindIcon(library, iconKey);
                }
            }
            else
            {
                // In directory form, each icon is a separate file named after its key, for example
                // "<key>.ico".
                string text = Path.Combine(path, iconKey) + ".ico";
                if (File.Exists(text))
                {
                    IconFile iconFile = new IconFile("");
                    ((IconItem)iconFile).LoadFromFile(text);
                    return iconFile;
                }
            }
            return result;
        }
    }
}
