/*
 * Maps City entities to and from the list item view model, and one way to the API binding model,
 * all by property name.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class CityProfile : Profile
    {
        public CityProfile()
        {
            CreateMap<City, CityItemViewModel>().ReverseMap();

            // No reverse map, so binding models aren't turned back into entities through this
            // profile.
            CreateMap<City, CityBindingModel>();

        }
    }
}
