/*
 * Registers maps that carry Facebook album and picture data between client models, the app's API
 * binding models and the binding models of the separate Facebook API client. The Facebook-client
 * maps come in pairs, a list type and its item type, so nested collections map once each element
 * type has a map of its own. The last map turns an API picture item back into a client model.
 */
using System.Web;
using AutoMapper;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Api.BindingModels;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class FacebookProfile : Profile
    {
        public FacebookProfile()
        {
            // Client models to the app's API binding models, matched by property name.
            CreateMap<FacebookAlbum, FacebookAlbumBindingModel>();
            CreateMap<FacebookAlbumPictures, FacebookAlbumPicturesBindingModel>();
            CreateMap<FacebookPictures, FacebookPicturesBindingModel>();

            // Full namespaces are needed because both libraries define binding models with the
            // same names.
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumBindingModel, Postcard.Mobile.Api.BindingModels.FacebookAlbumBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumItemBindingModel, Postcard.Mobile.Api.BindingModels.FacebookAlbumItemBindingModel>();

            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookPicturesBindingModel, Postcard.Mobile.Api.BindingModels.FacebookPicturesBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookPictureItemBindingModel, Postcard.Mobile.Api.BindingModels.FacebookPictureItemBindingModel>();

            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumPicturesBindingModel, Postcard.Mobile.Api.BindingModels.FacebookAlbumPicturesBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumPicturesItemBindingModel, Postcard.Mobile.Api.BindingModels.FacebookAlbumPicturesItemBindingModel>();

            // The only map in this profile that goes from an API binding model back to a client
            // model.
            CreateMap<Postcard.Mobile.Api.BindingModels.FacebookPictureItemBindingModel, FacebookPictureItem>();
        }
    }
}
