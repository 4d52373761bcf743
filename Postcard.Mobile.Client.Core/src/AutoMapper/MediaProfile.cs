/*
 * Maps stored photo and video entities one way to their view models, matching properties by name.
 */
using AutoMapper;
using Postcard.Mobile.Client.Core.ViewModels.Photo;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class MediaProfile : Profile
    {
        public MediaProfile()
        {
            CreateMap<Photo, PhotoViewModel>();

            CreateMap<Video, VideoViewModel>();
        }
    }
}
