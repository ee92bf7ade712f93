/*
 * Base for controllers, giving subclasses exception reporting, message display, parameter logging
 * and typed wrappers that turn a parameter dictionary into synchronous or task-based results. The
 * Execute and Invoke wrappers route into the private Dispatch and DispatchAsync methods and adapt
 * their Result<T> output to the return type each caller needs.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core;
using Results;

namespace ViewBase
{
    /// <summary>
    /// 注射器基类
    /// </summary>
    public abstract class ControllerBase
    {
        /// <summary>
        /// 录入异常
        /// 参数说明：
        /// 	exception：异常对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ControllerLookup.LookupAttribute("WriteException")]
        public void WriteException(Exception exception)
        {
            // Passes the exception straight to the error reporter with null as the second
            // argument.
            Diagnostics2.ErrorReporter.amdNUTGqeKu(exception, null);
        }

        /// <summary>
        /// 显示一个浮窗的消息
        /// 参数说明：
        /// 	content 内容
        /// 	title 抬头
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ControllerLookup.LookupAttribute("ShowMessage")]
        public void ShowMessage(string content, string title)
        {
            // A failure while showing the dialog is reported through WriteException instead of
            // propagating to the caller.
            try
            {
                Dialogs2.MessageBoxHelper.ShowWithCaption(content, title);
            }
            catch (Exception e)
            {
                this.WriteException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnActivated(Object obj)
        {
        }

        /// <summary>
        /// 输出参数字典
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Object LogDictionary(Dictionary<string, object> parameters)
        {
            // Builds one string from all entries: each adds its key, a fixed separator and, when
            // not null, the value's text; a null or empty dictionary gives an empty string.
            var input = "";
            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    input += item.Key + ResourceStrings.StringTable.dlkG5CVw4QA(5542);
                    if (item.Value != null)
                    {
                        input += item.Value.ToString();
                    }
                }
            }

            // With a debugger attached the text is shown in a dialog, otherwise it is written to
            // the log; either way it is also returned.
            if (DebuggerDetection.RuntimeMode.IsDebuggerAttached())
            {
                Dialogs2.MessageBoxHelper.ShowInfoNoCaption(input);
            }
            else
            {
                Diagnostics2.ErrorReporter.LogMessage(input);
            }
            return input;
        }

        /// <summary>
        /// 表示具有无返回值的句柄
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Task<ResultBase> InvokeAsyncBase(Dictionary<string, object> parameters)
        {
            // The continuation reads task.Result, which upcasts Result<object> to ResultBase and
            // rethrows any failure of the dispatch task wrapped in an AggregateException.
            return this.DispatchAsync<object>(parameters).ContinueWith<ResultBase>(task => task.Result);
        }

        /// <summary>
        /// 有返回值的处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result<T> ExecuteSync<T>(Dictionary<string, object> parameters)
        {
            return this.Dispatch<T>(parameters);
        }

        /// <summary>
        /// 表示具有范型返回值的处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Task<Result<T>> ExecuteAsync<T>(Dictionary<string, object> parameters)
        {
            // Same unwrapping as InvokeAsyncBase, but keeps the typed Result<T>.
            return DispatchAsync<T>(parameters).ContinueWith(task => task.Result);
        }

        /// <summary>
        /// 接收消息的方法 用于像体内分发消息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result<T> Dispatch<T>(Dictionary<string, object> parameters)
        {
            return null;
        }

        /// <summary>
        /// 接收消息的方法 用于像体内分发消息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Task<Result<T>> DispatchAsync<T>(Dictionary<string, object> parameters)
        {
            return null;
        }
    }
}
