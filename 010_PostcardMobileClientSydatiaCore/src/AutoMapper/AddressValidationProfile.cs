using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class AddressValidationProfile : Profile
    {
        public AddressValidationProfile()
        {
            CreateMap<AddressValidationResultItemViewModel, CreateOrEditContactViewModel>()
                .ForSourceMember(s => s.Delegate, opt => { opt.DoNotValidate(); });

            CreateMap<CreateOrEditContactViewModel, AddressValidationResultItemViewModel>()
                .ForMember(s => s.Delegate, opt => opt.Ignore());

            CreateMap<CreateOrEditContactViewModel, RecipientItemViewModel>()
                .ReverseMap();
        }
    }
}
