/*
 * Loads WPF resource dictionaries for the UI language and merges them into the application
 * resources. Two dictionary objects are kept and reused. One is built from a relative prefix, a
 * language code and ".xaml", and the other is loaded from a caller-supplied file path.
 * InitResourceDictionary loads the first from the configured internal language, applies the
 * default theme, then loads the external file silently. FindResource reads only the second
 * dictionary.
 */
using System;
using System.Linq;
using System.Windows;
using ResourceStrings;
using ThemeManagement;
using LanguageChoices;
using AppContext = AppSettingsContext.AppContext;

namespace ResourceHelper
{
    public class ThemeLoader
    {
        private static ResourceDictionary _resDic;
        private static ResourceDictionary _resDicResourceDictionary;

        /// <summary>
        /// 初始化
        /// </summary>
        public static void InitResourceDictionary()
        {
            // 添加内部字典语言
            string internalLanguage = AppContext.GetInstance().AppSettingModel.InternalLanguage?.Code;
            if (string.IsNullOrEmpty(internalLanguage))
            {
                // A missing or empty language code falls back to a code taken from the string
                // table.
                internalLanguage = StringTable.GetString(14918);
            }

            LoadFallbackTheme(internalLanguage);
            ThemeService.ApplyDefaultTheme();
            // 添加外部字典语言
            ModelSnapshot languageModel = AppContext.GetInstance().AppSettingModel?.ExternalLanguageModel;
            // A null message loads the file without notifying listeners, and a null model gives a
            // null path, which makes LoadThemeFile return without change.
            LoadThemeFile(languageModel?.ResourceName, null);
        }

        public static void MergeDictionary(ResourceDictionary resourceDictionary)
        {
            // Removing before adding moves the dictionary to the end of the merged list, where WPF
            // gives its keys precedence over earlier dictionaries, and keeps it from appearing
            // twice.
            if (Application.Current.Resources.MergedDictionaries.Contains(resourceDictionary))
            {
                Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
            }
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
        }

        /// <summary>
        /// 查找字符串
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public static string FindResource(string keyName)
        {
            // Returns null until LoadThemeFile has loaded a file, and keys in the prefix-built
            // dictionary are never searched.
            if (_resDic == null)
            {
                return null;
            }

            string result = GetStringKeyValue(_resDic, keyName);
            return result;
        }

        /// <summary>
        /// 获取Key的值
        /// </summary>
        /// <param name="resDic"></param>
        /// <param name="reKey"></param>
        /// <returns></returns>
        private static string GetStringKeyValue(ResourceDictionary resDic, string reKey)
        {
            // 获取某一个key
            string findKey = resDic.Keys.Cast<string>().FirstOrDefault(item => item == reKey);
            // A key that is not found yields null from FirstOrDefault, and that null is returned
            // as is.
            if (!string.IsNullOrEmpty(findKey))
            {
                return resDic[reKey].ToString();
            }
            else
            {
                return findKey;
            }
        }

        /// <summary>
        /// 更新内部语言文件路径
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="message"></param>
        public static void LoadThemeFile(string filepath, string message = null)
        {
            if (string.IsNullOrEmpty(filepath))
            {
                return;
            }
            // The same dictionary object is reused and only its Source changes, so it is added to
            // the merged list once. Unlike with MergeDictionary, it is not moved to the end.
            if (_resDic == null)
            {
                _resDic = new ResourceDictionary()
                {
                    Source = new Uri(filepath, UriKind.RelativeOrAbsolute)
                };
            }
            else
            {
                _resDic.Source = new Uri(filepath, UriKind.RelativeOrAbsolute);
            }

            if (!Application.Current.Resources.MergedDictionaries.Contains(_resDic))
            {
                Application.Current.Resources.MergedDictionaries.Add(_resDic);
            }

            if (!string.IsNullOrEmpty(message))
            {
                // The message goes out under the key LicenseMessages registers for, so its cached
                // texts are rebuilt in the new language.
                MessengerHub.GetInstance().Send<string>(message, StringTable.GetString(4820));
            }
        }

        /// <summary>
        /// 外部语言文件设置
        /// </summary>
        /// <param name="resourceName"></param>
        public static void LoadFallbackTheme(string resourceName)
        {
            Uri sourceUri = new Uri(StringTable.GetString(14934) + resourceName + ".xaml", UriKind.Relative);
            if (_resDicResourceDictionary == null)
            {
                _resDicResourceDictionary = new ResourceDictionary()
                {
                    Source = sourceUri
                };
            }
            else
            {
                _resDicResourceDictionary.Source = sourceUri;
            }
            MergeDictionary(_resDicResourceDictionary);
        }
    }
}
