/*
 * Maps recipient entities to and from their list view model, and one way to the API binding model,
 * by property name.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class RecipientProfile : Profile
    {
        public RecipientProfile()
        {
            CreateMap<Recipient, RecipientItemViewModel>().ReverseMap();

            // Unlike the card-address map, the fields here come straight from the entity.
            CreateMap<Recipient, RecipientItemBindingModel>();
        }
    }
}
