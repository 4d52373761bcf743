/*
 * Registers AutoMapper maps between the Recipient entity and its list-item view model in both
 * directions, plus a one-way map from the entity to the API binding model.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper;


public class RecipientProfile : Profile
{
    #region Constructors

    public RecipientProfile()
    {
        CreateMap<Recipient, RecipientItemViewModel>()
            .ReverseMap();

        CreateMap<Recipient, RecipientItemBindingModel>();
    }

    #endregion
}
