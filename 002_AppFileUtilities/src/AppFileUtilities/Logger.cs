/*
 * Provides static logging helpers rooted in a folder under the application's base directory, which
 * the static constructor creates on first use of the class. ShowMessage and WriteLog act only when
 * DebugSettings reports debug mode. TryWriteLog always writes, to a separate file, and sends any
 * exception to FileHelper.HandleError instead of throwing.
 */
using Configuration;
using FileUtilities;
using StringResources;
using System;
using System.IO;
using System.Windows.Forms;

namespace AppFileUtilities
{
    /// <summary>
    /// 公共工具类 - 提供常用工具方法
    /// </summary>
    public class Logger
    {
        // 应用基础目录
        private static readonly string logDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, 
                                                                              Strings.Get(1764));
        
        /// <summary>
        /// 静态构造函数 - 初始化应用目录
        /// </summary>
        static Logger()
        {
            // The field initializer has already run when this executes, so the path is set.
            // Creating the folder here lets the write methods assume it exists.
            if (!Directory.Exists(GetLogDirectory()))
            {
                Directory.CreateDirectory(GetLogDirectory());
            }
        }
        
        /// <summary>
        /// 应用基础目录路径
        /// </summary>
        public static string GetLogDirectory()
        {
            return logDirectory;
        }
        
        /// <summary>
        /// 显示调试消息（仅在Debug模式下）
        /// </summary>
        /// <param name="message">消息内容</param>
        public static void ShowMessage(string message = "")
        {
            if (DebugSettings.IsDebug())
            {
                MessageBox.Show(message, Strings.Get(1776));
            }
        }
        
        /// <summary>
        /// 写入调试日志（仅在Debug模式下）
        /// </summary>
        /// <param name="message">日志内容</param>
        public static void WriteLog(string message)
        {
            // Outside debug mode the call does nothing, not even building the file path.
            if (DebugSettings.IsDebug())
            {
                string logFile = Path.Combine(GetLogDirectory(), Strings.Get(1788));
                FileHelper.WriteText(message, logFile, true, null);
            }
        }
        
        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="message">错误信息</param>
        public static void TryWriteLog(string message)
        {
            // Unlike WriteLog there is no debug check. Failures are caught, so callers can log
            // from error paths without raising a second exception.
            try
            {
                string logFile = Path.Combine(GetLogDirectory(), Strings.Get(1824));
                FileHelper.WriteText(message, logFile, true, null);
            }
            catch (Exception ex)
            {
                FileHelper.HandleError(ex, Strings.Get(1850));
            }
        }
        
    }
}
