/*
 * Registers card maps between the stored entity, the history list item and the API binding models.
 * It also converts font colors between the int kept in FontSettings and a "#RRGGBB" string in the
 * binding model, in both directions.
 */
using AutoMapper;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.ViewModels.Card;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Models;
using System.Drawing;
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class CardProfile : Profile
    {
        public CardProfile()
        {
            CreateMap<Data.Entities.Card, ViewModels.History.CardItemViewModel>().ReverseMap();

            CreateMap<Client.Core.ViewModels.History.CardItemViewModel, CardBaseBindingModel>();

            CreateMap<Card, CardBaseBindingModel>();

            CreateMap<CardDetailsBindingModel, CardDetails>();

            // X6 pads to six uppercase hex digits, so a Color of 255 becomes "#0000FF".
            CreateMap<FontSettings, FontSettingsBindingModel>()
                .ForMember(fs => fs.Color, cfg => cfg.MapFrom(fs => "#" + fs.Color.ToString("X6")));

            CreateMap<FontSettingsBindingModel, FontSettings>()
                .ForMember(fs => fs.Color, cfg => cfg.MapFrom(fs => HexToColor(fs.Color)));
        }

        /// <summary>
        /// Drops the first character, taken to be '#', and parses the rest as hex: "#0000FF" gives
        /// 255. A string that fails to parse yields 0. An empty string makes Substring throw.
        /// </summary>
        private static int HexToColor(string hexValue)
        {
            int.TryParse(hexValue.Substring(1, hexValue.Length-1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out int colorSelected);

            return colorSelected;
        }
    }
}
