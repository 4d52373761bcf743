/*
 * Converts Facebook album and picture data between the app's models, the Facebook API client's
 * binding models and this project's binding models of the same names.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using AutoMapper;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class FacebookProfile : Profile
    {
        public FacebookProfile()
        {
            CreateMap<FacebookAlbum, FacebookAlbumBindingModel>();
            CreateMap<FacebookAlbumPictures, FacebookAlbumPicturesBindingModel>();
            CreateMap<FacebookPictures, FacebookPicturesBindingModel>();

            // Facebook API Client Mapping
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumBindingModel, FacebookAlbumBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumItemBindingModel, FacebookAlbumItemBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookPicturesBindingModel, FacebookPicturesBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookPictureItemBindingModel, FacebookPictureItemBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumPicturesBindingModel, FacebookAlbumPicturesBindingModel>();
            CreateMap<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumPicturesItemBindingModel, FacebookAlbumPicturesItemBindingModel>();
            // Picture items are the only Facebook type mapped in both directions.
            CreateMap<FacebookPictureItemBindingModel, FacebookPictureItem>().ReverseMap();
            CreateMap<FacebookAlbumItem, FacebookAlbumItemBindingModel>();
            CreateMap<FacebookAlbumPicturesItem, FacebookAlbumPicturesItemBindingModel>();
        }
    }
}
