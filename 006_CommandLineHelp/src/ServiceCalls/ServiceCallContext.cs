using System;

namespace ServiceCalls
{
    public class ServiceCallContext
    {
        /// <summary>
        /// True when the helper runs for the service, without a user's desktop.
        /// </summary>
        public static bool IsServiceCall()
        {
            return !Environment.UserInteractive;
        }
    }
}
