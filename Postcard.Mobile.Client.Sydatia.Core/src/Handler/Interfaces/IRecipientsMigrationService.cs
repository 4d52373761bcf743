/*
 * Declares a single awaitable migration step with an optional cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

public interface IRecipientsMigrationService
{
    public Task MigratesToContactsTableAsync(CancellationToken cancellationToken = default);
}
