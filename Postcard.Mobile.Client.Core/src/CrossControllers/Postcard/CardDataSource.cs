/*
 * Keeps the id and folder of one card and forwards each edit (message, fonts, video, transforms,
 * recipients, video deletion) to the card service under that id. InitializeCardAsync must run
 * first: it loads an existing card with its recipients or creates an empty one, stores CardId and
 * CardFolder, then raises CardChanged so listeners receive the card and its recipients. Setting
 * recipients turns view models into entities, resolves their country and city through the lookup
 * services, saves them, reads them back as view models and attaches those to the card.
 * CardCanBeSend reloads the stored card and runs the validator on it.
 */
using EventArgs = System.EventArgs;
using FontSettings = Postcard.Mobile.Data.Entities.Owned.FontSettings;
using Task = System.Threading.Tasks.Task;
using System;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Card;
using Postcard.Mobile.Client.Core.Validators;
using System.Linq;
using FluentValidation.Results;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using System.Collections.Generic;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Entities.Owned;

using PostcardEntity = Postcard.Mobile.Data.Entities.Card;
using ICardDataSource = Postcard.Mobile.Client.Core.Delegate.Postcard.ICardDataSource;

namespace Postcard.Mobile.Client.Core.CrossControllers.Postcard
{
    /// <summary>
    /// Payload of CardChanged: the card that became current and its recipient list, which is empty
    /// when a new card was created.
    /// </summary>
    public class CardChangedEventArgs : EventArgs
    {
        public PostcardEntity NewCard { get; set; }
        public List<RecipientItemViewModel> Recipients { get; set; }
    }

    public class CardDataSource : ICardDataSource
    {
        public event EventHandler<CardChangedEventArgs> CardChanged;

        public string CardFolder { get; private set; }

        /// <summary>
        /// Stays 0 until InitializeCardAsync sets it, and every Set, Delete and validation call
        /// uses it, so calls made before initialization target id 0.
        /// </summary>
        public int CardId { get; private set; }

        private ICardService CardService { get; }
        private IRecipientService RecipientService { get; }
        private CardValidator CardValidator { get; }
        private ICountryService CountryService { get; }
        private ICityService CityService { get; }

        public CardDataSource(ICardService cardService, IRecipientService recipientService, CardValidator cardValidator, ICountryService countryService, ICityService cityService)
        {
            CardService = cardService ?? throw new ArgumentNullException(nameof(cardService));
            RecipientService = recipientService ?? throw new ArgumentNullException(nameof(recipientService));
            CardValidator = cardValidator ?? throw new ArgumentNullException(nameof(cardValidator));
            CountryService = countryService ?? throw new ArgumentNullException(nameof(countryService));
            CityService = cityService ?? throw new ArgumentNullException(nameof(cityService));
        }

        public Task SetMessageAsync(string message, CancellationToken cancellationToken = default)
        {
            return CardService.SetMessageAsync(CardId, message, cancellationToken);
        }

        public Task SetFontSettingsAsync(FontSettings fontSettings, CancellationToken cancellationToken)
        {
            return CardService.SetFontSettings(CardId, fontSettings, cancellationToken);
        }

        public Task SetRecipientsAsync(IList<RecipientItemViewModel> recipients, CancellationToken cancellationToken = default)
        {
            // An empty list returns a completed task without calling any service, so nothing is
            // saved or sent to the card; a null list throws from Any().
            if (!recipients.Any())
                return Task.CompletedTask;

            return AddRecipientToCardAsync(recipients, cancellationToken);
        }

        public Task SetVideoAsync(int duration, string path, string fileName, CancellationToken cancellationToken = default)
        {
            return CardService.SetVideoAsync(CardId, path, duration, fileName, cancellationToken);
        }

        public Task SetTransformAsync(string transforms, CancellationToken cancellationToken = default)
        {
            return CardService.SetTransformsAsync(CardId, transforms, cancellationToken);
        }

        /// <summary>
        /// With an id, loads that card and throws if none exists; without one, creates an empty
        /// card. In both cases CardId and CardFolder are updated before CardChanged fires, so
        /// handlers can already use them.
        /// </summary>
        public async Task InitializeCardAsync(int? cardId = null, CancellationToken cancellationToken = default)
        {
            var recipients = new List<RecipientItemViewModel>();
            PostcardEntity result;

            if (cardId.HasValue)
            {
                result = await CardService.FirstOrDefaultAsync(cardId.Value, cancellationToken)
                    ?? throw new Exception($"No card found for id {cardId.Value}");

                // Resets the photo's server id to its default on the loaded card before it is
                // passed to listeners.
                result.Photo.ServerId = default;

                recipients = await RecipientService.GetAllForCardAsync(result, false, cancellationToken);
            }
            else
            {
                result = await CardService.CreateEmptyAsync(cancellationToken);
            }

            CardId = result.Id;
            CardFolder = await CardService.GetCardFolderAsync(result.Id, cancellationToken);

            OnCardChanged(result, recipients);
        }

        /// <summary>
        /// Reads the stored card again instead of using any in-memory copy, so validation sees what
        /// has been saved; throws when CardId has no card, for example before initialization.
        /// </summary>
        public async Task<ValidationResult> CardCanBeSend(CancellationToken cancellationToken = default)
        {
            var card = await CardService.FirstOrDefaultAsync(CardId, cancellationToken)
                ?? throw new Exception($"No card found for id {CardId}");

            var validationResult = await CardValidator.ValidateAsync(card, cancellationToken);

            return validationResult;
        }

        public Task DeleteVideoAsync(CancellationToken cancellationToken = default)
        {
            return CardService.DeleteVideoFromCardAsync(CardId, cancellationToken);
        }

        /// <summary>
        /// Builds new event args from the card and recipients; handlers run synchronously on the
        /// caller's thread, and nothing happens when none are attached.
        /// </summary>
        protected virtual void OnCardChanged(PostcardEntity card, List<RecipientItemViewModel> recipient)
        {
            CardChanged?.Invoke(this, new CardChangedEventArgs()
            {
                NewCard = card,
                Recipients = recipient
            });
        }

        protected virtual void OnCardChanged(CardChangedEventArgs e)
        {
            CardChanged?.Invoke(this, e);
        }

        private async Task AddRecipientToCardAsync(IList<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken)
        {
            var entities = new List<Recipient>();
            foreach (var item in recipientItemViewModels)
            {
                // The country is looked up by the item's country id, so item.Country must be set
                // for every recipient.
                var country = await CountryService.SingleOrDefaultAsync(item.Country.Id, cancellationToken);
                City city = null;

                if (item.City != null)
                {
                    // A city matched by postal code and name is reloaded by id, so the recipient
                    // refers to the stored city rather than to the search result.
                    var foundCity = CityService.FindWithPostalCodeAndCityName(item.City.PostalCode, item.City.Name);
                    if (foundCity != null)
                    {
                        city = await CityService.FirstOrDefaultAsync(foundCity.Id, cancellationToken);
                    }
                }

                // Without a match or without item.City, a new City is built from the free-text
                // CityName in upper case (for example "Gent" becomes "GENT"), with the item's
                // postal code and the looked-up country.
                if (city == null)
                {
                    city = new City
                    {
                        Name = item.CityName.ToUpper(),
                        PostalCode = item.PostalCode,
                        Country = country
                    };
                }

                var entity = new Recipient()
                {
                    FirstName = item.FirstName,
                    LastName = item.LastName,
                    Street = item.Street,
                    BuildingName = item.BuildingName,
                    PhoneNumber = item.PhoneNumber,
                    Number = item.Number,
                    Company = item.Company,
                    PostalCode = item.PostalCode,
                    Box = item.Box,
                    State = item.State,
                    Country = country,
                    City = city
                };

                entities.Add(entity);
            }

            // All recipients are saved in one batch, without passing the cancellation token; the
            // ids read next come from the entities after this save.
            await RecipientService.AddRangeAsync(entities);

            // The Select is lazy and is only enumerated inside ToListAsync, which runs after the
            // save has finished.
            var ids = entities.Select(r => r.Id);
            var existingRecipient = await RecipientService.ToListAsync<RecipientItemViewModel>(ids, cancellationToken);

            // The view models read back from storage, not the ones passed in, are the ones
            // attached to the card.
            await CardService.SetRecipientsAsync(CardId, existingRecipient, cancellationToken);
        }
    }
}
