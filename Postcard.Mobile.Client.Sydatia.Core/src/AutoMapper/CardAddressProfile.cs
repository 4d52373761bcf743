/*
 * Declares AutoMapper maps from the CardAddress entity: one to its view model purely by matching
 * member names, and one to the API recipient binding model that lifts the contact and address
 * fields out of the nested Recipient.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card;
using Postcard.Mobile.Data.Entities;
using AutoMapper;
namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class CardAddressProfile : Profile
    {
        public CardAddressProfile()
        {
            // With no overrides, only members whose names match between the two types are copied.
            CreateMap<CardAddress, CardAddressViewModel>();

            // Each listed member reads from c.Recipient rather than from CardAddress itself, so a
            // same-named field on CardAddress is not used for it; members not listed here still
            // map by name from CardAddress.
            CreateMap<CardAddress, RecipientItemBindingModel>()
                .ForMember(vm => vm.FirstName, map => map.MapFrom(c => c.Recipient.FirstName))
                .ForMember(vm => vm.LastName, map => map.MapFrom(c => c.Recipient.LastName))
                .ForMember(vm => vm.PhoneNumber, map => map.MapFrom(c => c.Recipient.PhoneNumber))
                .ForMember(vm => vm.BuildingName, map => map.MapFrom(c => c.Recipient.BuildingName))
                .ForMember(vm => vm.Box, map => map.MapFrom(c => c.Recipient.Box))
                .ForMember(vm => vm.Company, map => map.MapFrom(c => c.Recipient.Company))
                .ForMember(vm => vm.Number, map => map.MapFrom(c => c.Recipient.Number))
                .ForMember(vm => vm.PostalCode, map => map.MapFrom(c => c.Recipient.PostalCode))
                .ForMember(vm => vm.State, map => map.MapFrom(c => c.Recipient.State))
                .ForMember(vm => vm.Street, map => map.MapFrom(c => c.Recipient.Street))
                .ForMember(vm => vm.City, map => map.MapFrom(c => c.Recipient.City))
                .ForMember(vm => vm.Country, map => map.MapFrom(c => c.Recipient.Country))
            ;
        }
    }
}
