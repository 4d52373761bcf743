/*
 * Registers AutoMapper maps between card entities, card list view models and API binding models,
 * and converts font colour both ways between an integer and '#RRGGBB' text. Selected and Click on
 * the view model are left unmapped, so they keep whatever the view sets.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using Postcard.Mobile.Data.Entities;
using System.Globalization;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class CardProfile : Profile
    {
        public CardProfile()
        {
            CreateMap<Card, CardItemViewModel>()
                .ForMember(vm => vm.Selected, opt => opt.Ignore())
                .ForMember(vm => vm.Click, opt => opt.Ignore())
                .ReverseMap();
            CreateMap<CardItemViewModel, CardBaseBindingModel>().ForMember(bm => bm.FontSettings, opt => opt.Ignore());
            CreateMap<Card, CardBaseBindingModel>();
            CreateMap<CardDetailsBindingModel, CardDetails>();

            CreateMap<Postcard.Mobile.Data.Entities.Owned.FontSettings, FontSettingsBindingModel>()
                .ForMember(fs => fs.Color, opt => opt.MapFrom(fs => "#" + fs.Color.ToString("X6")));
            CreateMap<FontSettingsBindingModel, Postcard.Mobile.Data.Entities.Owned.FontSettings>()
                .ForMember(fs => fs.Color, cfg => cfg.MapFrom(fs => HexToColor(fs.Color)));
        }

        /// <summary>
        /// Drops the first character and parses the rest as hex, so '#FF8000' gives 16744448. Text
        /// that fails to parse yields 0, and a null or empty value throws.
        /// </summary>
        private static int HexToColor(string hexValue)
        {
            string colorStr = hexValue.Substring(1, hexValue.Length - 1);

            int.TryParse(colorStr, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int color);
            return color;
        }
    }
}
