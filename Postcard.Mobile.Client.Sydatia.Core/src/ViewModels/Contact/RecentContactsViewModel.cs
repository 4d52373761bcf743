/*
 * Builds the home-screen list of recent contacts from the last five postcard recipients, keeping
 * only those that match an address-book contact. GetMostRecentRecipients fetches both lists,
 * matches them with AreSamePerson and replaces Contacts. HasContacts and the Send stream both
 * watch Contacts. Send forwards the id from whichever row's Send fires as a default postcard
 * request.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

/// <summary>
///     The contacts list available for sending a new postcard.
/// </summary>
public class RecentContactsViewModel : HomeSectionViewModel
{
    [Reactive]
    public List<RecentContactViewModel> Contacts { get; set; }

    [ObservableAsProperty] public bool HasContacts { get; }

    /// <summary>
    ///     The default constructor.
    /// </summary>
    public RecentContactsViewModel(IRecipientService recipientService, IMapper mapper, IContactService contactService)
    {
        // Set before SetupBindings so the Count check sees a list rather than null, which makes
        // HasContacts start false.
        Contacts = new List<RecentContactViewModel>();

        ArgumentNullException.ThrowIfNull(recipientService);
        ArgumentNullException.ThrowIfNull(mapper);
        ArgumentNullException.ThrowIfNull(contactService);

        RecipientService = recipientService;
        ContactService = contactService;
        Mapper = mapper;

        GetMostRecentRecipients = ReactiveCommand.CreateFromTask(GetMostRecentRecipientsAsync);
        // Switch listens only to the merged Send commands of the current list and drops the
        // previous list's subscriptions whenever Contacts is replaced, so rows from an old list
        // stop emitting.
        Send = this
               .WhenAnyValue(vm => vm.Contacts)
               .Select(contacts => contacts.Select(contactVm => contactVm.Send).Merge())
               .Switch()
               .Select(contactId => new PostcardCardTypeViewModel
                                    {
                                            Type = PostcardCardType.Default, ContactId = contactId
                                    });

        SetupBindings();
    }

    private IContactService ContactService { get; }

    private IRecipientService RecipientService { get; }

    private IMapper Mapper { get; }

    ///<inheritdoc/>
    public ReactiveCommand<Unit, Unit> GetMostRecentRecipients { get; }

    /// <inheritdoc/>
    public override string Title => L.home_section_recent_contact_title;

    /// <inheritdoc/>
    public IObservable<ParametersModel> Send { get; }

    /// <summary>
    ///     The base logic for retrieving the most recent recipients contacts list.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    private async Task GetMostRecentRecipientsAsync(CancellationToken cancellationToken)
    {
        List<RecipientItemViewModel> recentRecipients = await RecipientService.GetLastSendRecipientsAsync(cancellationToken, 5);
        IReadOnlyList<ContactItemViewModel> contacts = await ContactService.GetAllAsync(cancellationToken);

        // If either source is null or empty, the list is cleared and HasContacts turns false.
        if (recentRecipients == null || recentRecipients.Any() == false || contacts == null || contacts.Any() == false)
        {
            Contacts = new List<RecentContactViewModel>();
            return;
        }

        // Order follows the recipients, and each recipient maps to its first matching contact.
        // DistinctBy keeps the first of several contacts with the same name and street, so two
        // recipients matching one contact give a single row.
        List<ContactItemViewModel> filteredContacts = recentRecipients.Select(recipient => contacts.FirstOrDefault(contact => AreSamePerson(recipient, contact)))
                                                                      .Where(contact => contact != null)
                                                                      .DistinctBy(c => (c.FirstName, c.LastName, c.Street))
                                                                      .ToList();

        Contacts = Mapper.Map<List<RecentContactViewModel>>(filteredContacts);
    }

    /// <summary>
    /// DistinctUntilChanged stops HasContacts from re-raising when a new list has the same
    /// emptiness as the old one.
    /// </summary>
    private void SetupBindings() => this.WhenAnyValue(vm => vm.Contacts).Select(c => c.Count > 0).DistinctUntilChanged().ToPropertyEx(this, vm => vm.HasContacts);

    private bool AreSamePerson(RecipientItemViewModel recipient, ContactItemViewModel contact)
    {
        // Names and street are compared trimmed and case-insensitive, so " anna " matches "Anna";
        // city and country must have the same Id.
        return recipient.FirstName.Trim().Equals(contact.FirstName.Trim(), StringComparison.OrdinalIgnoreCase) &&
               recipient.LastName.Trim().Equals(contact.LastName.Trim(), StringComparison.OrdinalIgnoreCase) &&
               recipient.Street.Trim().Equals(contact.Street.Trim(), StringComparison.OrdinalIgnoreCase) &&
               recipient.City.Id == contact.City.Id &&
               recipient.Country.Id == contact.Country.Id;
    }
}
