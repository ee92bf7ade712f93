using Channels;

namespace FileSystemChecks
{
    /// <summary>
    /// Whether a process holds the named message-bus channel.
    /// </summary>
    public static class FileCheck
    {
        public static bool Exists(string name) => Channel.Exists(name);

        public static bool IsRunning(string name) => Exists(name);
    }
}
