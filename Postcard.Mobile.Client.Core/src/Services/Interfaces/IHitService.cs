/*
 * Single awaitable server call, cancellable through an optional token.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IHitService
    {
        Task HitServerAsync(CancellationToken cancellationToken = default);
    }
}
