/*
 * Async, cancellable persistence for one token of any type: retrieve it, save it, or clear it.
 */
namespace Postcard.Mobile.Api.Client.Http.Interfaces
{
	public interface IStore<TToken>
	{
		Task<TToken> RetrieveAsync(CancellationToken cancellationToken = default);

		Task SaveAsync(TToken token, CancellationToken cancellationToken = default);

		Task ClearAsync(CancellationToken cancellationToken = default);
	}
}
