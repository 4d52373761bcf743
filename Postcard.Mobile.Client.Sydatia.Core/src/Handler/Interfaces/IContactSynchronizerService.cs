/*
 * Declares a sync of all contacts that accepts an optional DateTimeOffset, and a forced variant
 * that takes no date.
 */
using System.Threading.Tasks;
using System.Threading;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

public interface IContactSynchronizerService
{
    /// <summary>
    /// Both parameters are optional and the token comes first, so passing only a date needs a named
    /// argument, e.g. dateTimeOffset: value.
    /// </summary>
    Task SyncAllAsync(CancellationToken cancellationToken = default, DateTimeOffset? dateTimeOffset = default);

    Task ForceSyncAllAsync(CancellationToken cancellationToken = default);
}
