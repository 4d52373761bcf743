/*
 * Defines how contacts move between the stored entity, the recipient and contact view models, and
 * the upsert binding model sent to the API. Ids are converted along the way: a recipient's Id
 * feeds the contact's RecipientId, and the entity's string Id is turned into or out of a Guid.
 * Members with no counterpart, such as phone number, building name or IsDirty, are ignored so
 * AutoMapper does not try to fill them.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class ContactProfile : Profile
    {
        public ContactProfile()
        {
            CreateMap<Contact, Recipient>()
                    .ForMember(r => r.PhoneNumber, cfg => cfg.Ignore())
                    .ForMember(r => r.BuildingName, cfg => cfg.Ignore())
                    .ForMember(r => r.LastSend, cfg => cfg.Ignore())
                    .ForMember(r => r.CardAddresses, cfg => cfg.Ignore())
                    .ReverseMap();
            // Each mapping from a recipient creates a new Guid string as the contact Id, so
            // mapping the same recipient twice gives two different Ids. The recipient's own Id is
            // kept in RecipientId.
            CreateMap<Recipient, Contact>()
                    .ForMember(c => c.Birthday, cfg => cfg.Ignore())
                    .ForMember(c => c.IsDirty, cfg => cfg.Ignore())
                    .ForMember(c => c.RecipientId, cfg => cfg.MapFrom(r => r.Id))
                    .ForMember(c => c.Id, cfg => cfg.MapFrom(_ => Guid.NewGuid().ToString()));

            CreateMap<Contact, ContactItemViewModel>().ForMember(vm => vm.Selected, cfg => cfg.Ignore()).ReverseMap();

            // The recipient view model takes its Id from the contact's RecipientId, not from the
            // contact Id.
            CreateMap<ContactItemViewModel, RecipientItemViewModel>()
                        .ForMember(r => r.Id, cfg => cfg.MapFrom(c => c.RecipientId))
                        .ForMember(r => r.BuildingName, cfg => cfg.Ignore())
                        .ForMember(r => r.PhoneNumber, cfg => cfg.Ignore())
                        .ForMember(r => r.LastSend, cfg => cfg.Ignore());

            CreateMap<ContactUpsertBindingModel, Contact>()
                        .ForMember(r => r.Id, cfg => cfg.MapFrom(c => c.Id.ToString()))
                        .ForMember(r => r.Country, cfg => cfg.Ignore())
                        .ForMember(r => r.City, cfg => cfg.Ignore())
                        .ForMember(r => r.IsDirty, cfg => cfg.Ignore())
                        .ForMember(r => r.RecipientId, cfg => cfg.Ignore())
                        .ForMember(r => r.CountryId, cfg => cfg.Ignore())
                        .ForMember(r => r.CityId, cfg => cfg.Ignore());

            CreateMap<Contact, ContactUpsertBindingModel>()
                        .ForMember(vm => vm.Id, map => map.MapFrom(c => Guid.Parse(c.Id)))
                        .ForMember(vm => vm.City, map => map.MapFrom(c => c.City.Name))
                        .ForMember(bm => bm.Birthday, cfg => cfg.MapFrom(c => c.Birthday == DateTime.MinValue ? new Nullable<DateTime>() : c.Birthday))
                        .ForMember(bm => bm.LastUpdate, cfg => cfg.Ignore());

            // The ISO code and the English name have different member names on the two sides, so
            // they are matched explicitly.
            CreateMap<Country, CountryBindingModel>()
                        .ForMember(vm => vm.CodeISO, map => map.MapFrom(c => c.CountryCode))
                        .ForMember(vm => vm.NameEn, map => map.MapFrom(c => c.NameEN));

            CreateMap<RecipientItemViewModel, RecentContactViewModel>()
                        .ForMember(dest => dest.Send, opt => opt.Ignore());
            CreateMap<ContactItemViewModel, RecentContactViewModel>()
                        .ForMember(dest => dest.Send, opt => opt.Ignore());

            CreateMap<ContactItemViewModel, ContactBirthdayViewModel>()
                        .ForMember(dest => dest.Send, opt => opt.Ignore());
        }
    }
}
