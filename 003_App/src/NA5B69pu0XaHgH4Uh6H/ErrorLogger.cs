using System;

namespace NA5B69pu0XaHgH4Uh6H
{
    internal static class ErrorLogger
    {
        public static void Log(Exception ex, string message) => DbTJXspSkYRBeJicB2n.Logger.Error(ex, message);
    }
}
