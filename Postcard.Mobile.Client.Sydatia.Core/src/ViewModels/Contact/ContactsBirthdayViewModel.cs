/*
 * Loads contacts with upcoming birthdays, maps them to birthday view models and publishes both
 * whether any exist and a stream of notifications from whichever listed contact raises Send.
 * Executing GetWithUpcomingBirthday replaces Contacts with a new list, and HasContacts and Send
 * react only to that replacement, not to edits made inside the list.
 */
using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

// Post HOC Fody compilation
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

public class ContactsBirthdayViewModel : HomeSectionViewModel
{
    public ContactsBirthdayViewModel(IContactService contactService, IMapper mapper)
    {
        // Contacts must be non-null before SetupBindings runs, because the HasContacts pipeline
        // reads Count from the current value as soon as it is subscribed.
        this.Contacts = new List<ContactBirthdayViewModel>();
        ArgumentNullException.ThrowIfNull(contactService, nameof(contactService));
        ArgumentNullException.ThrowIfNull(mapper, nameof(mapper));

        ContactService = contactService;
        Mapper = mapper;

        GetWithUpcomingBirthday = ReactiveCommand.CreateFromTask(GetWithUpcomingBirthdaysAsync);

        // Merge combines the Send streams of every contact in one list, and Switch drops the
        // previous list's streams whenever Contacts is replaced, so only current contacts emit.
        Send = this
            .WhenAnyValue(vm => vm.Contacts)
            .Select(contacts => contacts.Select(contactVm => contactVm.Send).Merge())
            .Switch()
            .Select(contact => new NotificationBirthdayViewModel(contact.Id, contact.FirstName, contact.LastName));

        SetupBindings();
    }

    private IContactService ContactService { get; }

    private IMapper Mapper { get; }

    public ReactiveCommand<Unit, Unit> GetWithUpcomingBirthday { get; }

    [Reactive]
    public List<ContactBirthdayViewModel> Contacts { get; set; }

    [ObservableAsProperty]
    public bool HasContacts { get; }

    /// <summary>
    /// Emits selected contact
    /// </summary>
    public IObservable<NotificationBirthdayViewModel> Send { get; }

    public override string Title => L.home_section_birthdays_title;

    private async Task GetWithUpcomingBirthdaysAsync(CancellationToken cancellationToken)
    {
        List<ContactItemViewModel> birthdayContacts = await ContactService
            .GetContactsWithUpcomingBirthdaysAsync(Constants.BirthdayNotification.LeadTime.Days, cancellationToken);

        // A new list is assigned rather than mutating the old one, since only the property change
        // reaches HasContacts and Send.
        Contacts = Mapper.Map<List<ContactBirthdayViewModel>>(birthdayContacts);
    }

    private void SetupBindings()
    {
        // DistinctUntilChanged keeps HasContacts from re-notifying when successive lists are both
        // empty or both non-empty.
        this.WhenAnyValue(vm => vm.Contacts)
            .Select(c => c.Count > 0)
            .DistinctUntilChanged()
            .ToPropertyEx(this, vm => vm.HasContacts);
    }
}
