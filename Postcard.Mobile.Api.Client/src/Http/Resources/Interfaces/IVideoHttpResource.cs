/*
 * Creates a video from a CreateVideoBindingModel and returns a VideoResponseBindingModel;
 * cancellation is optional.
 */
using Postcard.Mobile.Api.BindingModels;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
    public interface IVideoHttpResource
	{
		Task<VideoResponseBindingModel> CreateVideoAsync(CreateVideoBindingModel video, CancellationToken cancellationToken = default);
	}
}
