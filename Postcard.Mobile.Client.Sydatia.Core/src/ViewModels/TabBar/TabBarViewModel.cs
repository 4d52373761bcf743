/*
 * Shows the pending card count on the tab bar. The count property follows values published on the
 * pending-cards message bus channel. A command asks the card service to count all pending cards,
 * and its task returns no value, so the property changes only through the bus.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.TabBar;

public class TabBarViewModel : BaseRxViewModel
{
    public TabBarViewModel(ICardService cardService)
    {
        // Checked first, so a missing service fails at construction instead of when the command
        // runs.
        ArgumentNullException.ThrowIfNull(cardService, nameof(cardService));
        CardService = cardService;

        MessageBusHelper.PendingCards.Listen().ToPropertyEx(this, vm => vm.PendingCards);

        CountAllPendingCards = ReactiveCommand.CreateFromTask(CountAllPendingAsync);
    }

    [ObservableAsProperty]
    public int PendingCards { get; }

    public ReactiveCommand<Unit, Unit> CountAllPendingCards { get; }

    ICardService CardService { get; }

    private Task CountAllPendingAsync(CancellationToken cancellationToken)
    {
        return CardService.CountAllPendingAsync(cancellationToken);
    }
}
