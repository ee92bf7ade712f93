using MessageBus;

namespace MessageBusFacade
{
    /// <summary>
    /// The message bus (MessageBus.Broker) under the names the program calls it by: a value set on
    /// a named channel reaches the process that subscribes to it.
    /// </summary>
    public static class ConfigStore
    {
        public static void Subscribe(string name, Action<string> handler, bool flag = false) => Broker.Subscribe(name, handler, flag);

        public static bool Publish(string name, string value) => Broker.SendMessage(name, value);

        public static bool SetValue(string name, string value) => Publish(name, value);

        public static bool Save(string name, string value) => Publish(name, value);
    }
}
