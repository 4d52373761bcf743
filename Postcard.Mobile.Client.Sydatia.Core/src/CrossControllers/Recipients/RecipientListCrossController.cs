/*
 * Backs a recipient list bound to a card. Setting ViewModel registers this controller as the view
 * model's delegate. Open and close actions go straight to the controller's delegate. Deleting or
 * adding recipients persists the change, then pushes the refreshed list to the delegate through
 * OnSetCardRecipients. AddRecipientsAsync resolves country and city in the same way CardDataSource
 * does, but saves each recipient one at a time and attaches the result to the card id it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Recipients
{
    public class RecipientListCrossController : BaseCrossController<RecipientListViewModel>, IRecipientListViewModelDelegate
    {
        /// <summary>
        /// All four services are required; a null argument throws ArgumentNullException.
        /// </summary>
        public RecipientListCrossController(IRecipientService recipientService,
                                            ICountryService countryService,
                                            ICityService cityService,
                                            ICardService cardService)
        {
            RecipientService = recipientService ?? throw new ArgumentNullException(nameof(recipientService));
            CountryService = countryService ?? throw new ArgumentNullException(nameof(countryService));
            CityService = cityService ?? throw new ArgumentNullException(nameof(cityService));
            CardService = cardService ?? throw new ArgumentNullException(nameof(cardService));
        }
        private IRecipientService RecipientService { get; }
        private ICountryService CountryService { get; }
        private ICityService CityService { get; }
        private ICardService CardService { get; }
        private WeakReference<IRecipientListCrossControllerDelegate> _weakDelegate;


        public override RecipientListViewModel ViewModel
        {
            get => base.ViewModel;
            // The previous view model is detached before any change; assigning null also clears
            // the stored reference, so reads return null afterwards.
            set
            {
                if (base.ViewModel == value)
                    return;

                if (base.ViewModel != null)
                    base.ViewModel.Delegate = null;

                if (value == null)
                {
                    base.ViewModel = null;
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        public IRecipientListCrossControllerDelegate Delegate
        {
            private get
            {
                IRecipientListCrossControllerDelegate v = null;
                _weakDelegate?.TryGetTarget(out v);
                return v;
            }
            set
            {
                _weakDelegate = new WeakReference<IRecipientListCrossControllerDelegate>(value);
            }
        }

        /// <summary>
        /// Delegate is dereferenced without a null check, so it must be set and still alive,
        /// otherwise NullReferenceException is thrown; the same holds for OnClose and both
        /// recipient updates.
        /// </summary>
        public void OnOpenContacts()
        {
            Delegate.OpenContacts();
        }

        public void OnClose()
        {
            Delegate.OnClose();
        }

        /// <summary>
        /// The removal finishes before the re-read, so the list sent to the delegate no longer
        /// contains the deleted recipient; ViewModel must be set to supply CardId.
        /// </summary>
        public async Task OnDeleteRecipientAsync(int recipientId)
        {
            await RecipientService.RemoveAsync(recipientId);
            var result = await RecipientService.GetAllForCardAsync(ViewModel.CardId);
            Delegate.OnSetCardRecipients(result);
        }

        /// <summary>
        /// The card to update comes from the cardId parameter, not from ViewModel.CardId.
        /// </summary>
        public async Task AddRecipientsAsync(int cardId, List<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken)
        {
            var recipients = new List<Recipient>();

            foreach (var item in recipientItemViewModels)
            {
                // item.Country must be non-null. When no city is picked or matched, a City is
                // built from CityName in upper case, so a null CityName throws.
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
                // Each recipient is saved before the next item is processed. If a later item
                // fails, the earlier ones stay saved, but the card and the delegate are not
                // updated.
                await RecipientService.AddAsync(recipient);
                recipients.Add(recipient);
            }
            var ids = recipients.Select((r) => r.Id);
            // The saved recipients are reloaded by id, and that list is what gets attached to the
            // card and sent to the delegate.
            var result = await RecipientService.ToListAsync<RecipientItemViewModel>(ids, cancellationToken);
            await CardService.SetRecipientsAsync(cardId, result, cancellationToken);
            Delegate.OnSetCardRecipients(result);
        }

        public Task<List<RecipientItemViewModel>> GetAllRecipientsAsync()
        {
            // Reads CardId from the current ViewModel, so one must be assigned first.
            return RecipientService.GetAllForCardAsync(ViewModel.CardId);
        }
    }
}
