/*
 * Handles the recipient-list screen's actions by registering itself as the view model's delegate
 * and forwarding open-contacts and close requests to a weakly held controller delegate. Deleting a
 * recipient removes it through the recipient service and then reloads the card's recipients for
 * the delegate. Adding recipients resolves each item's country and city, stores one new recipient
 * entity per item, then reloads them as item view models, attaches them to the card and hands them
 * to the delegate. The ViewModel must be set before any call that reads its CardId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.CrossControllers.Recipients
{
    public class RecipientListCrossController : BaseCrossController<RecipientListViewModel>, IRecipientListViewModelDelegate
    {
        /// <summary>
        /// Held weakly so the controller does not keep its delegate alive; the getter yields null
        /// when no delegate was set or the target has been collected.
        /// </summary>
        private WeakReference<IRecipientListCrossControllerDelegate> _weakDelegate;

        /// <summary>
        /// Each service is required, and a null argument throws ArgumentNullException at
        /// construction rather than failing later inside an action.
        /// </summary>
        public RecipientListCrossController(IRecipientService recipientService, ICountryService countryService, ICityService cityService, ICardService cardService)
        {
            RecipientService = recipientService ?? throw new ArgumentNullException(nameof(recipientService));
            CountryService = countryService ?? throw new ArgumentNullException(nameof(countryService));
            CityService = cityService ?? throw new ArgumentNullException(nameof(cityService));
            CardService = cardService ?? throw new ArgumentNullException(nameof(cardService));
        }

        public override RecipientListViewModel ViewModel
        {
            get => base.ViewModel;
            // Detaches the previous view model's delegate before attaching this controller to the
            // new one, so only the current view model reports back here; assigning the same
            // instance does nothing.
            set
            {
                if (base.ViewModel == value) {
                    return;
                }

                if (base.ViewModel != null) {
                    base.ViewModel.Delegate = null;
                }

                if(value == null) {
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        public IRecipientListCrossControllerDelegate Delegate
        {
            private get {
                IRecipientListCrossControllerDelegate strongDelegate = null;

                _weakDelegate?.TryGetTarget(out strongDelegate);

                return strongDelegate;
            }
            set => _weakDelegate = new WeakReference<IRecipientListCrossControllerDelegate>(value);
        }

        private IRecipientService RecipientService { get; }

        private ICountryService CountryService { get; }

        private ICityService CityService { get; }

        private ICardService CardService { get; }

        public void OnOpenContacts()
        {
            Delegate.OpenContacts();
        }

        public void OnClose()
        {
            Delegate.OnClose();
        }

        /// <summary>
        /// Removes the recipient, then re-reads every recipient of the current view model's card so
        /// the delegate receives the list as it stands after the deletion.
        /// </summary>
        public async Task OnDeleteRecipientAsync(int recipientId)
        {
            await RecipientService.RemoveAsync(recipientId);
            var rec = await RecipientService.GetAllForCardAsync(ViewModel.CardId);
            Delegate.OnSetCardRecipients(rec);
        }

        public async Task AddRecipientsAsync(int cardId, List<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken)
        {
            // Collects the created entities so their Id values can be read after all adds and used
            // to reload them as item view models.
            var recipients = new List<Data.Entities.Recipient>();
            foreach (RecipientItemViewModel item in recipientItemViewModels)
            {
                var country = await CountryService.SingleOrDefaultAsync(item.Country.Id, cancellationToken);
                City city = null;

                // An existing city is reused only when the item has a City and a city with the
                // same postal code and name is found; otherwise a new City is built from the
                // item's text fields, e.g. CityName "namur" becomes "NAMUR".
                if (item.City != null)
                {
                    var cm = CityService.FindWithPostalCodeAndCityName(item.City.PostalCode, item.City.Name);
                    if (cm != null)
                    {
                        city = await CityService.FirstOrDefaultAsync(cm.Id, cancellationToken);
                    }
                }

                if (city == null)
                {
                    city = new City
                    {
                        Name = item.CityName.ToUpper(),
                        PostalCode = item.PostalCode,
                        Country = country
                    };
                }

                var recipient = new Data.Entities.Recipient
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

                await RecipientService.AddAsync(recipient);

                recipients.Add(recipient);
            }

            // Select is deferred, so the Id values are read only when the sequence is enumerated,
            // which happens after every add in the loop has completed.
            IEnumerable<int> recipientIds = recipients.Select(r => r.Id);
            var recipientListViewModels = await RecipientService.ToListAsync<RecipientItemViewModel>(recipientIds , cancellationToken);

            await CardService.SetRecipientsAsync(cardId, recipientListViewModels , cancellationToken);
            Delegate.OnSetCardRecipients(recipientListViewModels);
        }

        public Task<List<RecipientItemViewModel>> GetAllRecipientsAsync()
        {
            return RecipientService.GetAllForCardAsync(ViewModel.CardId);
        }
    }
}
