/*
 * Holds the card being edited and saves each change asynchronously, with optional cancellation:
 * the message, font settings, recipients, a video set or deleted, and transforms passed as a
 * string. InitializeCardAsync takes an optional card id. CardId and CardFolder expose the card's
 * identity and folder, and CardChanged reports changes. CardCanBeSend returns a FluentValidation
 * result for whether the card can be sent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation.Results;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Postcard
{
    public interface ICardDataSource
    {
        event EventHandler<CardChangedEventArgs> CardChanged;

        string CardFolder { get; }

        int CardId { get; }

        Task SetMessageAsync(string message, CancellationToken cancellationToken = default);

        Task SetFontSettingsAsync(FontSettings fontSettings, CancellationToken cancellationToken = default);

        Task InitializeCardAsync(int? cardId = default, CancellationToken cancellationToken = default);

        Task SetRecipientsAsync(IList<RecipientItemViewModel> recipients, CancellationToken cancellationToken = default);

        Task SetVideoAsync(int duration, string path, string fileName, CancellationToken cancellationToken = default);

        Task DeleteVideoAsync(CancellationToken cancellationToken = default);

        Task SetTransformAsync(string transforms, CancellationToken cancellationToken = default);

        Task<ValidationResult> CardCanBeSend(CancellationToken cancellationToken = default);
    }
}
