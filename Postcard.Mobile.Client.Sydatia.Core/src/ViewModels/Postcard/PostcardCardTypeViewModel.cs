/*
 * Postcard parameters carrying a card type and an optional, nullable contact identifier.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard
{
    public class PostcardCardTypeViewModel : ParametersModel
    {
        public PostcardCardType Type { get; set; }
        public string? ContactId { get; set; }
    }
}
