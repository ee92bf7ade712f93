/*
 * Shows a RecordItem's file state as localized text. Convert turns null or non-RecordItem values
 * into null. Otherwise it passes the item to GetStatusText, which refreshes the item's state and
 * then has GetStateText map GetFileState() to a UiStrings entry resolved through
 * StringExtensions.ResolveText. GetStatusText is public and static, so code outside bindings can
 * use it. Instance hands out one lazily created converter.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using StyledPathRecords;
using ExtendedFiles;
using App.Text;
using Localization2;
using System.Windows.Data;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Input.StylusPlugIns;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;

using System.Runtime.CompilerServices;

namespace FileStatusConverters
{
    #region
    /// <summary>
    /// 文件状态转化为文字
    /// </summary>
    public class FileStatusConverter : IValueConverter
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first get, and assigning null makes
        /// the next get create a new converter.
        /// </summary>
        private static FileStatusConverter _Convert = null;
        public static FileStatusConverter Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_Convert == null)
                {
                    _Convert = new FileStatusConverter();
                }
                return _Convert;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Convert = value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            string outValue = null;
            // A value of any other type returns null, not an empty string.
            RecordItem info = value as RecordItem;
            if (info == null)
            {
                return outValue;
            }
            return GetStatusText(info);
        }

        /// <summary>
        /// The refresh runs before the state is read, so the returned text reflects the state as
        /// refreshed on this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetStatusText(RecordItem info)
        {
            string outValue = null;
            if (info == null)
            {
                return outValue;
            }
            // ExtendedFile items are refreshed by ExtendedFileHelper and every other item by
            // FileHelper; exactly one refresh runs per call.
            ExtendedFile plus = info as ExtendedFile;
            if (plus != null)
            {
                ExtendedFileHelper.RefreshState(plus);
            }
            else
            {
                FileHelper.RefreshState(info);
            }
            outValue = GetStateText(info);
            return outValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetStateText(RecordItem info)
        {
            // Starts as an empty string, so a state matched by no case below yields "" rather than
            // null.
            string outValue = "";
            switch (info.GetFileState())
            {
                // Each listed state maps to exactly one UiStrings key; adding a FileState value
                // without a case here shows it as empty text.
                case FileState.File_Not_Exit:
                    outValue = StringExtensions.ResolveText(UiStrings.fileStatueNoExist);
                    break;
                case FileState.File_Sys_Normal:
                    outValue = StringExtensions.ResolveText(UiStrings.fileStatueSysNormal);
                    break;
                case FileState.File_Normal:
                    outValue = StringExtensions.ResolveText(UiStrings.fileStatueNormal);
                    break;
                case FileState.File_Update:
                    outValue = StringExtensions.ResolveText(UiStrings.fileStatueUpdate);
                    break;
                default:
                    break;
            }
            return outValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

}
