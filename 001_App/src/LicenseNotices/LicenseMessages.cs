/*
 * Builds localized license and scheme error text. A static dictionary maps each MessageCode to its
 * header text. It is filled on first use of the class and rebuilt whenever the language-change
 * message arrives through MessengerHub, the same message ThemeLoader.LoadThemeFile sends.
 * BuildReport has SchemeService filter scheme names and collect detail text per code, and
 * GetErrorMessages pairs that detail with the cached header text. IsTrialActive combines the
 * update store's trial-day check with LicenseChecker's checks.
 */
using System.Collections.Generic;
using System.Text;
using App.Io;
using App.Text;
using Authorization;
using eAWb3Ztr1J7NrvyA1VA;
using LicenseHelper;
using Localization2;
using MKcNGptJm7rgM6GQmmq;
using ResourceStrings;

namespace LicenseNotices
{
    internal class LicenseMessages
    {
        /// <summary>
        /// 报错
        /// </summary>
        private static Dictionary<MessageCode, string> _showTipMessageDic;

        /// <summary>
        /// Identity object for the MessengerHub subscription, so the same object can later be
        /// passed to Unregister.
        /// </summary>
        private static object _messageToken;

        /// <summary>
        /// 读取报错信息
        /// </summary>
        static LicenseMessages()
        {
            _showTipMessageDic = new Dictionary<MessageCode, string>();
            _messageToken = new object();
            // The dictionary is filled before subscribing, so the texts exist even if no language
            // change is ever sent.
            InitMessageDic();
            MessengerHub.GetInstance().Register<string>(_messageToken, StringTable.GetString(4820), UpdateLanguage);

        }

        ~LicenseMessages()
        {
            MessengerHub.GetInstance().Unregister(_messageToken);
        }

        /// <summary>
        /// 初始化消息字典
        /// </summary>
        private static void InitMessageDic()
        {
            // Clearing first lets UpdateLanguage call this again without Add throwing on keys that
            // are already present.
            _showTipMessageDic.Clear();
            // Joins the default comment texts with dots, trims trailing commas, then appends the
            // format-error text.
            _showTipMessageDic.Add(MessageCode.Comment, string.Join(".", SchemeService.DefaultCommentText).TrimEnd(',') + StringExtensions.ResolveText(UiStrings.fileErrorFormat));
            _showTipMessageDic.Add(MessageCode.FileNotExit, StringExtensions.ResolveText(UiStrings.fileNotExit));
            _showTipMessageDic.Add(MessageCode.FileNotTrialPermission, StringExtensions.ResolveText(UiStrings.fileNotTrialPermission));
            _showTipMessageDic.Add(MessageCode.FileRegNotPermission, StringExtensions.ResolveText(UiStrings.fileRegNotPermission));
            _showTipMessageDic.Add(MessageCode.FilseTrailExpired, StringExtensions.ResolveText(UiStrings.fileTrialFormatRange) + StringTable.GetString(14886));

        }
        /// <summary>
        /// 更新语言
        /// </summary>
        /// <param name="message"></param>
        private static void UpdateLanguage(string message)
        {
            InitMessageDic();
        }
        /// <summary>
        /// 获取报错信息
        /// </summary>
        /// <param name="showTipMessageDic"></param>
        /// <param name="withHeader"></param>
        /// <returns></returns>
        private static string GetErrorMessages(Dictionary<MessageCode, StringBuilder> showTipMessageDic, bool withHeader = true)
        {
            // Null or empty detail means there is nothing to report, so the result is null rather
            // than an empty string.
            if (showTipMessageDic == null || showTipMessageDic.Count == 0)
            {
                return null;
            }
            StringBuilder errMsg = new StringBuilder();

            if (withHeader)
            {
                // With a header only one code is reported, chosen in this fixed order. The first
                // three add just their header, and the last two also add their collected detail.
                // If none of the five codes is present the result is an empty string.
                if (showTipMessageDic.ContainsKey(MessageCode.FileRegNotPermission))
                {
                    errMsg.AppendLine(_showTipMessageDic[MessageCode.FileRegNotPermission]);
                }
                else if (showTipMessageDic.ContainsKey(MessageCode.FileNotTrialPermission))
                {
                    errMsg.AppendLine(_showTipMessageDic[MessageCode.FileNotTrialPermission]);
                }
                else if (showTipMessageDic.ContainsKey(MessageCode.Comment))
                {
                    errMsg.AppendLine(_showTipMessageDic[MessageCode.Comment]);
                }
                else if (showTipMessageDic.ContainsKey(MessageCode.FileNotExit))
                {
                    errMsg.AppendLine(_showTipMessageDic[MessageCode.FileNotExit]);
                    errMsg.AppendLine(showTipMessageDic[MessageCode.FileNotExit].ToString());
                }
                else if (showTipMessageDic.ContainsKey(MessageCode.FilseTrailExpired))
                {
                    errMsg.AppendLine(_showTipMessageDic[MessageCode.FilseTrailExpired]);
                    errMsg.AppendLine(showTipMessageDic[MessageCode.FilseTrailExpired].ToString());
                }
            }
            else
            {
                // Without a header every collected code is reported as two lines: the cached
                // header text, then its detail.
                foreach (KeyValuePair<MessageCode, StringBuilder> item in showTipMessageDic)
                {
                    errMsg.AppendLine(_showTipMessageDic[item.Key]);
                    errMsg.AppendLine(item.Value.ToString());
                }
            }
            return errMsg.ToString();
        }

        internal static string BuildReport(List<string> schemeNameList, out List<string> validSchemeNameList)
        {
            Dictionary<MessageCode, StringBuilder> showTipMessageDic = null;
            // The detail dictionary starts null and is passed by ref, so if the scheme service
            // leaves it null the report is null.
            validSchemeNameList = SchemeService.GetValidSchemeNameList(schemeNameList, ref showTipMessageDic);
            return GetErrorMessages(showTipMessageDic, false);
        }
        /// <summary>
        /// 判断是不是合法
        /// </summary>
        /// <returns></returns>
        internal static bool IsTrialActive()
        {
            // Returns true at once on a trial day when the valid flag is set in config. Otherwise
            // the answer comes from the trial-period check alone.
            if (UpdateStore.IsTrialDay() && LicenseChecker.IsFlagSetInConfig(EntryKind.Valid))
            {
                return true;
            }
            else
            {
                return LicenseChecker.IsWithinTrialPeriod(EntryKind.Valid);
            }
        }

    }
}
