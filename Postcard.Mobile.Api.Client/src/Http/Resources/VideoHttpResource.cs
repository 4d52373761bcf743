/*
 * Creates a video for one endpoint by posting the binding model through the base resource's POST
 * helper, then converts the reply with the As extension into a VideoResponseBindingModel.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Extensions;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;
using System.Net.Http.Formatting;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class VideoHttpResource : HttpResource, IVideoHttpResource
	{
		public VideoHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}
		public Task<VideoResponseBindingModel> CreateVideoAsync(CreateVideoBindingModel video, CancellationToken cancellationToken = default)
		{
			// The token defaults to none, so callers that leave it out get no cancellation.
			return _PostAsync(video, cancellationToken: cancellationToken).As<VideoResponseBindingModel>();
		}
	}
}
