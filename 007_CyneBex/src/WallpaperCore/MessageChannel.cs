using System;

namespace WallpaperCore
{
    /// <summary>
    /// The player's name for the shared message bus (MessageBus.Broker).
    /// </summary>
    public static class MessageChannel
    {
        public static void Subscribe(string channelName, Action<string> handler, bool flag = false) => MessageBus.Broker.Subscribe(channelName, handler, flag);
    }
}
