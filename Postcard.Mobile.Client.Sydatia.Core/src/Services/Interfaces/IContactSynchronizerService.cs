using System;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IContactSynchronizerService
{
    /// <summary>
    /// Starts the synchronization
    /// </summary>
    /// <param name="cancellationToken">Token to cancel the task</param>
    /// <param name="dateTimeOffset">Sync date</param>
    Task SyncAllAsync(CancellationToken cancellationToken = default, DateTimeOffset? dateTimeOffset = default);

    /// <summary>
    /// Don't wait the longuest time to sync and sync all right now
    /// </summary>
    /// <param name="cancellationToken">Token to cancel the task</param>
    Task ForceSyncAllAsync(CancellationToken cancellationToken = default);
}
