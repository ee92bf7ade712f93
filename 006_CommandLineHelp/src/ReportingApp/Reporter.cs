using System.Collections.Generic;

namespace ReportingApp
{
    /// <summary>
    /// Collects the errors of one run; they travel back to the caller in the reply.
    /// </summary>
    public class Reporter
    {
        private static readonly List<string> errors = new List<string>();

        public static void AddError(string message)
        {
            lock (errors)
            {
                errors.Add(message);
            }
        }

        public static void SendReport(string message) => AddError(message);

        public static List<string> GetErrors()
        {
            lock (errors)
            {
                return new List<string>(errors);
            }
        }
    }
}
