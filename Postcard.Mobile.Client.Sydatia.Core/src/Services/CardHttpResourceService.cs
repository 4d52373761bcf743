/*
 * Builds the multipart form body for a card send request. It writes one indexed block of fields
 * named "lines[i].Field" for every recipient of every card.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class CardHttpResourceService : ICardHttpResourceService
    {
        public MultipartFormDataContent GetRecipientsMultipartFormDataContent(List<CreateCardBindingModel> cards, CancellationToken cancellationToken)
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            // The index is shared across all cards rather than restarting per card. For example,
            // card A with two recipients and card B with one produce lines[0], lines[1] and
            // lines[2].
            int index = 0;
            foreach (CreateCardBindingModel createCard in cards)
            {
                foreach (RecipientItemBindingModel recipient in createCard.Recipients)
                {
                    content.Add(new StringContent(recipient.FirstName), $"lines[{index}].FirstName");
                    content.Add(new StringContent(recipient.LastName), $"lines[{index}].LastName");
                    content.Add(new StringContent(recipient.Company ?? string.Empty), $"lines[{index}].Company");
                    // Font fields are sent only when the card has FontSettings. The card's
                    // message, photo, font and video are repeated in every recipient's block.
                    if(createCard.FontSettings != null)
                    {
                        content.Add(new StringContent(createCard.FontSettings.Name), $"lines[{index}].MessageFont.Family");
                        content.Add(new StringContent(createCard.FontSettings.Color), $"lines[{index}].MessageFont.Color");
                        content.Add(new StringContent(createCard.FontSettings.Size.ToString()), $"lines[{index}].MessageFont.Size");
                    }
                    // Number and box are appended only when they are not blank. For example, "Main
                    // St" with "12" and "B" becomes "Main St, 12 B", and with only a box it
                    // becomes "Main St B".
                    string fullStreet = recipient.Street;
                    if (!string.IsNullOrWhiteSpace(recipient.Number))
                    {
                        fullStreet += $", {recipient.Number}";
                    }
                    if (!string.IsNullOrWhiteSpace(recipient.Box))
                    {
                        fullStreet += $" {recipient.Box}";
                    }
                    content.Add(new StringContent(fullStreet), $"lines[{index}].StreetAndNumber");
                    content.Add(new StringContent(recipient.City.PostalCode), $"lines[{index}].ZipCode");
                    content.Add(new StringContent(recipient.City.Name), $"lines[{index}].City");
                    // Company, State and Message fall back to empty strings. The other recipient
                    // fields are passed as they are.
                    content.Add(new StringContent(recipient.State ?? string.Empty), $"lines[{index}].State");
                    content.Add(new StringContent(recipient.Country.Name), $"lines[{index}].CountryNameEN");
                    content.Add(new StringContent(recipient.Country.CodeISO), $"lines[{index}].CountryCodeISO");
                    content.Add(new StringContent(createCard.Message ?? string.Empty), $"lines[{index}].Message");
                    content.Add(new StringContent($"{createCard.PhotoId}"), $"lines[{index}].PhotoId");
                    // The VideoId field is added only when the card has a video, so blocks may
                    // differ in their set of fields.
                    if (createCard.VideoId != null)
                    {
                        content.Add(new StringContent($"{createCard.VideoId}"), $"lines[{index}].VideoId");
                    }
                    index++;
                }
            }
            return content;
        }
    }
}
