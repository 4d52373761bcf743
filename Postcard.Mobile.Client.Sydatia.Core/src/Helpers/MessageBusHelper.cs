using System;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers;

/// <summary>
/// Messages exchanged through the ReactiveUI message bus, one contract per message.
/// </summary>
public static class MessageBusHelper
{
    public static class PendingCards
    {
        private const string Contract = nameof(PendingCards);

        public static void Send(int count) => MessageBus.Current.SendMessage(count, Contract);

        public static IObservable<int> Listen() => MessageBus.Current.Listen<int>(Contract);
    }
}
