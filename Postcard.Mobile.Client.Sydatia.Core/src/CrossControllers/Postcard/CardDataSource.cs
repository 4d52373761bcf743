/*
 * Keeps track of one card being edited. InitializeCardAsync loads an existing card by id, or
 * creates an empty one, then stores its Id and folder and raises CardChanged with the card and its
 * recipients. Every other setter forwards its edit to the card service under the stored CardId, so
 * those setters only make sense after initialization. CardCanBeSend reloads the card and runs the
 * validator on it. SetRecipientsAsync turns recipient view models into entities by resolving their
 * country and city, saves them in one batch and attaches the reloaded list to the card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation.Results;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Validators;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard
{
    /// <summary>
    /// Payload of CardChanged: the card as loaded or created, plus its recipients, which is an
    /// empty list for a newly created card.
    /// </summary>
    public class CardChangedEventArgs : EventArgs
    {
        public Card NewCard { get; set; }
        public List<RecipientItemViewModel> Recipients { get; set; }
    }

    public class CardDataSource : ICardDataSource
    {
        /// <summary>
        /// Raised at the end of InitializeCardAsync, after CardId and CardFolder are set, so
        /// handlers can already read both.
        /// </summary>
        public event EventHandler<CardChangedEventArgs> CardChanged;

        public string CardFolder { get; private set; }

        /// <summary>
        /// Set only by InitializeCardAsync; until then it holds 0, and every setter would target
        /// that id.
        /// </summary>
        public int CardId { get; private set; }
        private ICardService CardService { get; }
        private IRecipientService RecipientService { get; }
        private CardValidator CardValidator { get; }
        private ICountryService CountryService { get; }
        private ICityService CityService { get; }

        /// <summary>
        /// All five dependencies are required; a null argument throws ArgumentNullException at
        /// construction.
        /// </summary>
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
            // An empty list returns at once without calling any service, so recipients already on
            // the card stay as they are; a null list makes Any throw ArgumentNullException.
            if (!recipients.Any())
            {
                return Task.CompletedTask;
            }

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
        /// With an id, the card must exist and its recipients are loaded; without one, a new empty
        /// card is created and the recipient list stays empty.
        /// </summary>
        public async Task InitializeCardAsync(int? cardId = default, CancellationToken cancellationToken = default)
        {
            List<RecipientItemViewModel> recipients = new List<RecipientItemViewModel>();
            Card card;

            if (cardId.HasValue)
            {
                card = await CardService.FirstOrDefaultAsync(cardId.Value, cancellationToken);

                if (card == null)
                {
                    // Throwing here leaves CardId and CardFolder at their previous values, and no
                    // CardChanged is raised.
                    throw new Exception($"No card found for id {cardId.Value}");
                }
                // Clears the photo's server id on the in-memory card that subscribers receive.
                card.Photo.ServerId = null;
                recipients = await RecipientService.GetAllForCardAsync(card, false, cancellationToken);
            }
            else
            {
                card = await CardService.CreateEmptyAsync(cancellationToken);
            }

            // CardId is assigned before the folder lookup and the event, so both use the new card.
            CardId = card.Id;
            CardFolder = await CardService.GetCardFolderAsync(card.Id, cancellationToken);
            OnCardChanged(card, recipients);
        }
        /// <summary>
        /// Re-reads the card by CardId instead of reusing the initialized instance, so the
        /// validation covers edits saved since then, such as a SetMessageAsync call. A missing card
        /// throws instead of returning a failed result.
        /// </summary>
        public async Task<ValidationResult> CardCanBeSend(CancellationToken cancellationToken = default)
        {
            var card = await CardService.FirstOrDefaultAsync(CardId, cancellationToken);

            if (card == null)
            {
                throw new Exception($"No card found for id {CardId}");
            }

            return await CardValidator.ValidateAsync(card, cancellationToken);
        }
        public Task DeleteVideoAsync(CancellationToken cancellationToken = default)
        {
            return CardService.DeleteVideoFromCardAsync(CardId, cancellationToken);
        }

        /// <summary>
        /// Builds the event args from the card and the recipient list; the second overload raises
        /// an args object that the caller has already built.
        /// </summary>
        protected virtual void OnCardChanged(Card card, List<RecipientItemViewModel> recipient)
        {
            CardChanged?.Invoke(this, new CardChangedEventArgs { NewCard = card, Recipients = recipient });
        }

        protected virtual void OnCardChanged(CardChangedEventArgs e)
        {
            CardChanged?.Invoke(this, e);
        }

        /// <summary>
        /// For each item, the country is looked up by id. The city is matched by postal code and
        /// name and fetched by id; when no match is found, a new City is built from the item's own
        /// fields. All recipients are saved together.
        /// </summary>
        private async Task AddRecipientToCardAsync(IList<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken)
        {
            var recipients = new List<Recipient>();

            foreach (var item in recipientItemViewModels)
            {
                // item.Country must be non-null, because its Id is read here.
                var country = await CountryService.SingleOrDefaultAsync(item.Country.Id, cancellationToken);
                City city = null;
                if (item.City != null)
                {
                    var cityViewModel = CityService.FindWithPostalCodeAndCityName(item.City.PostalCode, item.City.Name);
                    if (cityViewModel != null)
                    {
                        city = await CityService.FirstOrDefaultAsync(cityViewModel.Id, cancellationToken);
                    }
                }
                // The fallback applies both when no city was picked and when the lookup finds
                // nothing. For example, CityName "gent" with PostalCode "9000" gives a new City
                // named "GENT"; a null CityName would throw here.
                if (city == null)
                {
                    city = new City()
                    {
                        Name = item.CityName.ToUpper(),
                        PostalCode = item.PostalCode,
                        Country = country,
                    };
                }


                var recipient = new Recipient()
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
                    City = city,
                };

                recipients.Add(recipient);
            }
            // The whole batch is saved in one call before any id is read.
            await RecipientService.AddRangeAsync(recipients);
            // Select is lazy, so the ids are read only when ToListAsync enumerates them, which is
            // after AddRangeAsync has completed.
            var ids = recipients.Select((r) => r.Id);
            // The saved recipients are reloaded as view models by id, and that list, rather than
            // the input, is what gets attached to the card.
            var result = await RecipientService.ToListAsync<RecipientItemViewModel>(ids, cancellationToken);
            await CardService.SetRecipientsAsync(CardId, result, cancellationToken);
        }
    }

}
