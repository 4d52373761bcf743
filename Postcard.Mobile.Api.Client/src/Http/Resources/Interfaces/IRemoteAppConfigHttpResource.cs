/*
 * Fetches the remote app configuration; the cancellation token has no default and must always be
 * passed.
 */
using Postcard.Mobile.Api.BindingModels;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
    public interface IRemoteAppConfigHttpResource
    {
        Task<RemoteAppConfigBindingModel> RemoteConfigAsync(CancellationToken cancellationToken);
    }
}
