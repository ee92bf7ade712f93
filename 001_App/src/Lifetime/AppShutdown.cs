namespace Lifetime
{
    public static class AppShutdown
    {
        /// <summary>
        /// Ends the process with exit code 0.
        /// </summary>
        public static void Exit()
        {
            Environment.Exit(0);
        }

        public static void U4OTk8RYkN() => Exit();
    }
}
