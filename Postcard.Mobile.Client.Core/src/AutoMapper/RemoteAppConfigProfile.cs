/*
 * Turns the remote configuration received from the API into the client's RemoteAppConfig model,
 * copying properties with matching names.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class RemoteAppConfigProfile: Profile
    {
        public RemoteAppConfigProfile()
        {
            CreateMap<RemoteAppConfigBindingModel, RemoteAppConfig>();
        }
    }
}
