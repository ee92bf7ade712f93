namespace CyneBex.Common
{
    /// <summary>
    /// Whether the main program reported its last apply request as done: the last message on the
    /// result channel.
    /// </summary>
    public static class ActivationState
    {
        public static bool IsApplied()
        {
            bool.TryParse(MessageBus.Broker.ReadMessage(MagicString.RefreshResult), out bool applied);
            return applied;
        }
    }
}
