/*
 * Maps city entities to list view models and back, and to API binding models. Click is never
 * filled from the entity.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class CityProfile : Profile
    {
        public CityProfile()
        {
            CreateMap<City, CityItemViewModel>().ForMember(vm => vm.Click, opt => opt.Ignore()).ReverseMap();
            CreateMap<City, CityBindingModel>();
        }
    }
}
