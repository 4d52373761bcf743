/*
 * Declares the AutoMapper maps between the service's JSON models and the public models. Lookup
 * responses map from binding models to API models, and upsert requests map the other way. Members
 * are matched by name, except where ForMember names the pair.
 */
using AutoMapper;
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;
using System.Globalization;

namespace Quaritro.Ping.SydaTia.Resources.Users.Mappers
{
    internal class UsersAutoMapperProfile : Profile
    {
        public UsersAutoMapperProfile()
        {
            CreateMap<GetUserResponseBindingModel, GetUserResponse>();
            CreateMap<PingUserBindingModel, PingUser>();
            CreateMap<GlobalConsentBindingModel, GlobalConsent>()
                .ForMember(dest => dest.OptedIn, opt => opt.MapFrom(src => src.UserSelection));

            CreateMap<UpsertUserGlobalConsent, UpsertUserGlobalConsentBindingModel>()
                .ForMember(dest => dest.UserSelection, opt => opt.MapFrom(src => src.OptedIn));

            CreateMap<UpsertUserRequest, UpsertUserRequestBindingModel>()
              .ForMember(dest => dest.Dob, opt => opt.MapFrom(src => src.BirthdayDate == null ? null : ((DateTime)src.BirthdayDate).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));

            CreateMap<Address, AddressBindingModel>();
        }
    }
}
