using System.Collections.Generic;
using System.IO;
using System.Text;
using App.Io;
using Authorization;
using LicenseNotices;
using MKcNGptJm7rgM6GQmmq;
using SessionHub;

namespace eAWb3Ztr1J7NrvyA1VA
{
    /// <summary>
    /// Sorts the files chosen for styling into those the licence lets through and those it does
    /// not, with the reason and the file for each refusal.
    /// </summary>
    internal class SchemeService
    {
        /// <summary>
        /// Files a trial may style at once.
        /// </summary>
        private const int TrialLimit = 5;

        /// <summary>
        /// The comment lines an official file carries; none ship with these sources.
        /// </summary>
        internal static readonly List<string> DefaultCommentText = new List<string>();

        internal static List<string> GetValidSchemeNameList(List<string> schemeNameList, ref Dictionary<MessageCode, StringBuilder> showTipMessageDic)
        {
            var valid = new List<string>();
            bool registered = SessionState.ConfigReader.IsRegister() && LicenseChecker.IsFlagSetInConfig(EntryKind.File);
            bool trial = !registered && LicenseMessages.IsTrialActive();
            foreach (string name in schemeNameList)
            {
                MessageCode? code = null;
                if (!File.Exists(name))
                {
                    code = MessageCode.FileNotExit;
                }
                else if (!registered && !trial)
                {
                    code = MessageCode.FileRegNotPermission;
                }
                else if (trial && valid.Count >= TrialLimit)
                {
                    code = MessageCode.FilseTrailExpired;
                }
                if (code == null)
                {
                    valid.Add(name);
                    continue;
                }
                showTipMessageDic = showTipMessageDic ?? new Dictionary<MessageCode, StringBuilder>();
                if (!showTipMessageDic.TryGetValue(code.Value, out StringBuilder files))
                {
                    files = new StringBuilder();
                    showTipMessageDic.Add(code.Value, files);
                }
                files.AppendLine(name);
            }
            return valid;
        }
    }
}
