/*
 * Card API reads: fetch card details by order ID, and open the content at any given URL as a
 * stream, both cancellable.
 */
using Postcard.Mobile.Api.BindingModels;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
	public interface ICardApiHttpResource
	{
		Task<CardDetailsBindingModel> DetailsAsync(string orderId, CancellationToken cancellationToken = default);
        Task<Stream> ReadAsStreamAsync(string url, CancellationToken cancellationToken = default);
	}
}
