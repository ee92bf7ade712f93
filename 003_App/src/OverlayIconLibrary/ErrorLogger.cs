using System;

namespace OverlayIconLibrary
{
    internal static class ErrorLogger
    {
        public static void Log(Exception ex, string message) => SettingsPersistence.Logger.Error(ex, message);
    }
}
