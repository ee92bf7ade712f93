using System;
using System.Threading;
using LoggingApp;

namespace Scheduling
{
    public class DelayedRunner
    {
        /// <summary>
        /// Runs the action after the delay on a foreground thread, so the helper's process stays
        /// until it has run; a failure is logged.
        /// </summary>
        public static void RunDelayed(Action action, int delay)
        {
            new Thread(() =>
            {
                Thread.Sleep(delay);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Logger.LogSafely(e.ToString());
                }
            }).Start();
        }
    }
}
