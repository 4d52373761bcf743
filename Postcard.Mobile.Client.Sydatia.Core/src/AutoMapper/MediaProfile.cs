/*
 * Maps stored photo and video entities to their view models by matching member names, with no
 * custom rules.
 */
using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Photo;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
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
