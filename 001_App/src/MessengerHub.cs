using System;
using System.Collections.Generic;

/// <summary>
/// In-process messenger: a message sent under a token reaches every action registered for that
/// token and message type.
/// </summary>
public class MessengerHub
{
    private static readonly MessengerHub instance = new MessengerHub();

    private readonly List<Registration> registrations = new List<Registration>();

    public static MessengerHub Default => instance;

    public static MessengerHub GetDefault() => instance;

    public static MessengerHub GetInstance() => instance;

    public static MessengerHub Instance() => instance;

    public void Register<T>(object recipient, string token, Action<T> action)
    {
        lock (registrations)
        {
            registrations.Add(new Registration { Recipient = recipient, Token = token, Action = action });
        }
    }

    public void RegisterListener<T>(object recipient, string token, Action<T> action) => Register(recipient, token, action);

    public void Unregister(object recipient)
    {
        lock (registrations)
        {
            registrations.RemoveAll(item => item.Recipient == recipient);
        }
    }

    public void UnRegisterListener(object recipient) => Unregister(recipient);

    public void Send<T>(T message, string token)
    {
        List<Registration> targets;
        lock (registrations)
        {
            targets = registrations.FindAll(item => item.Token == token && item.Action is Action<T>);
        }
        foreach (Registration item in targets)
        {
            ((Action<T>)item.Action)(message);
        }
    }

    public void PublishEvent<T>(T message, string token) => Send(message, token);

    private class Registration
    {
        public object Recipient;
        public string Token;
        public Delegate Action;
    }
}
