/*
 * Registers AutoMapper maps that copy contact data between the address-validation result, the
 * create-or-edit contact form and the recipient list item, leaving each side's Delegate and the
 * recipient's Deleted and LastSend unset.
 */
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
            // MemberList.None skips configuration checks on destination members, and DoNotValidate
            // drops the source Delegate from validation too, so unmatched fields do not fail
            // configuration validation.
            CreateMap<AddressValidationResultItemViewModel, CreateOrEditContactViewModel>(MemberList.None)
                .ForMember(nameof(CreateOrEditContactViewModel.Delegate), opt => opt.Ignore())
                .ForSourceMember(s => s.Delegate, opt => { opt.DoNotValidate(); });

            CreateMap<CreateOrEditContactViewModel, AddressValidationResultItemViewModel>()
                .ForMember(s => s.Delegate, opt => opt.Ignore());

            // ReverseMap also registers the recipient-to-contact direction; the two ignores above
            // are set on the forward map.
            CreateMap<CreateOrEditContactViewModel, RecipientItemViewModel>()
                .ForMember(r => r.Deleted, opt => opt.Ignore())
                .ForMember(r => r.LastSend, opt => opt.Ignore())
                .ReverseMap();
        }
    }
}
