/*
 * Chooses, builds and installs the application's background theme. LoadTheme picks a background
 * XAML by the item's fill source and points one shared ResourceDictionary at it. It then writes
 * the opacity and background brush into that dictionary through ApplyBrushResources, records the
 * item in CurrentTheme, and merges it and Control.xaml through ThemeLoader. ApplyTheme and
 * ApplyDefaultTheme wrap LoadTheme, and GetThemeList supplies the fixed list of choices, starting
 * with the cached default item.
 */
using App.Enums.Sources;
using FileDialogs;
using ResourceHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ThemeManagement
{
    //皮肤主题文件
    public class ThemeService
    {
        //当前应用的皮肤
        public static ThemeItem CurrentTheme;
        /// <summary>
        /// Created on the first LoadTheme and reused after that; later calls only change its
        /// Source, which reloads its content.
        /// </summary>
        private static ResourceDictionary themeDictionary = null;

        static string PathURI = "Shell/IO/Themes/";
        private static ThemeItem defaultTheme;

        public static void ApplyTheme(ThemeItem skin)
        {
            LoadTheme(skin);
            OnThemeApplied(skin);
        }

        /// <summary>
        /// Loads an image-backed theme from a file the user picks; an empty or null path does
        /// nothing, and the result goes through LoadTheme alone, so OnThemeApplied is not called.
        /// </summary>
        internal static void CreateThemeFromText(ThemeItem skin)
        {
            var path = FileDialogHelper.SelectFile();
            if (!string.IsNullOrEmpty(path))
            {
                ThemeItem skin2 = new ThemeItem();
                skin2.ImageTheme = new ThemeLayer { Image = path };
                LoadTheme(skin2);
            }
        }

        internal static void LoadTheme(ThemeItem skin)
        {
            // Color selects ColorBg.xaml, Image selects ImageBg.xaml, and every other source falls
            // back to NormalBg.xaml.
            string shapepath = "NormalBg.xaml";
            if (skin.Source == FillSource.Color)
            {
                shapepath = "ColorBg.xaml";
            }
            else if (skin.Source == FillSource.Image)
            {
                shapepath = "ImageBg.xaml";
            }

            Uri uri = new Uri(PathURI + shapepath, UriKind.Relative);
            if (themeDictionary == null)
            {
                themeDictionary = new ResourceDictionary { Source = uri };
            }
            else
            {
                themeDictionary.Source = uri;
            }

            // Resources are written before the merge, so the merged dictionary already holds the
            // chosen brush and opacity.
            ApplyBrushResources(themeDictionary, skin);
            CurrentTheme = skin;

            ThemeLoader.MergeDictionary(themeDictionary);

            //皮肤强制修改此资源
            Uri uri2 = new Uri(PathURI + "Control.xaml", UriKind.Relative);
            // A new dictionary for Control.xaml is merged on every call, after the background
            // dictionary.
            ThemeLoader.MergeDictionary(new ResourceDictionary { Source = uri2 });
        }

        public static void ApplyBrushResources(ResourceDictionary skin, ThemeItem modeType)
        {
            // Cast is lazy, so every key must be a string or the Contains checks below throw
            // InvalidCastException.
            var keys = skin.Keys.Cast<string>();
            object brushObj = null;
            double OpacityObj = 0;
            ThemeBrushInfo theme = null;
            switch (modeType.Source)
            {
                case FillSource.Color:
                    theme = modeType.ColorTheme;
                    brushObj = new SolidColorBrush((Color)ColorConverter.ConvertFromString(modeType.ColorTheme.Color));
                    break;
                case FillSource.Image:
                    theme = modeType.ImageTheme;
                    // RelativeOrAbsolute accepts both the relative PathURI images and an absolute
                    // file path from CreateThemeFromText.
                    brushObj = new ImageBrush(new BitmapImage(new Uri(modeType.ImageTheme.Image, UriKind.RelativeOrAbsolute)));
                    break;
                case FillSource.None:
                    break;
            }

            //设置不透明度
            string opacitykey = "Opacity_Skin";
            if (keys.Contains(opacitykey))
            {
                OpacityObj = theme.Opacity;
                // An opacity of 0 is treated as unset, so the value already in the dictionary
                // stays; the first image theme in GetThemeList writes 0.8.
                if (OpacityObj != 0)
                {
                    skin[opacitykey] = OpacityObj;
                }
            }

            //设置背景
            string shapekey = "Background_Skin";
            if (keys.Contains(shapekey))
            {
                // Only dictionaries whose loaded XAML already defines Background_Skin get the
                // brush.
                skin[shapekey] = brushObj;
            }
        }

        public static void ApplyDefaultTheme()
        {
            // Always applies the cached default item, because skin starts null.
            ThemeItem skin = null;
            if (skin == null)
            {
                skin = GetDefaultTheme();
            }
            ApplyTheme(skin);
            CurrentTheme = skin;
        }

        /// <summary>
        /// 皮肤配置文件
        /// </summary>
        public static string GetThemeFilePath()
        {
            // A file-system path under the application base folder, unlike the relative URIs used
            // by LoadTheme.
            return Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "IO", "Themes", "Themes.xaml");
        }

        public static void OnThemeApplied(ThemeItem skin)
        {
        }

        /// <summary>
        /// Returns six items in fixed order: the cached default, two color themes, then three image
        /// themes. Each call builds new items except the default, and ThemeButtonsView tags its
        /// buttons by this index.
        /// </summary>
        public static List<ThemeItem> GetThemeList()
        {
            List<ThemeItem> skins = new List<ThemeItem>();
            skins.AddRange(new[]
            {
                GetDefaultTheme(),
                new ThemeItem()
                {
                    ColorTheme = new ColorThemeInfo()
                    {
                        Color = "#494864",
                        Name = "Default",
                        Thumbnail = $"{PathURI}theme_1.png",
                    }
                },
                new ThemeItem()
                {
                    ColorTheme = new ColorThemeInfo()
                    {
                        Name = "Default",
                        Color = "#2E4A62",
                        Thumbnail = $"{PathURI}theme_2.png",
                    }
                },
            });
            ThemeItem[] array = new ThemeItem[]
            {
                new ThemeItem()
                    {
                    ImageTheme = new ThemeLayer()
                    {
                        Image= $"{PathURI}theme.png",
                        Opacity=0.8,
                        BottomBackground="#fff",
                        Thumbnail = $"{PathURI}theme.png",
                    }},
                    new ThemeItem()
                    {
                    ImageTheme = new ThemeLayer()
                    {
                        Image= $"{PathURI}theme.png",
                        Thumbnail = $"{PathURI}theme.png",
                    }},
                    new ThemeItem()
                    {
                    ImageTheme = new ThemeLayer()
                    {
                        Image= $"{PathURI}theme.png",
                        Thumbnail = $"{PathURI}theme.png",
                    }},
            };
            skins.AddRange(array);
            return skins;
        }

        public static ThemeItem GetDefaultTheme()
        {
            // Built once and cached, so every caller gets the same instance, and changes to it
            // show up in GetThemeList and ApplyDefaultTheme.
            return defaultTheme ?? (defaultTheme = new ThemeItem()
            {
                ColorTheme = new ColorThemeInfo()
                {
                    Name = "DefaultBG",
                    Color = "#bbb3b3be",
                    Opacity = 1,
                    Thumbnail = $"{PathURI}colortheme.png"
                }
            });
        }
    }
}
