using AutoMapper;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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

public class ContactListViewModel : BaseRxViewModel
{
    private DynamicData.SourceList<ContactItemViewModel>? _contactsSource;
    private System.Collections.ObjectModel.ReadOnlyObservableCollection<ContactItemViewModel>? _contacts;

    public ContactListViewModel(IContactService contactService, IMapper mapper, IContactSynchronizerService contactSynchronizerService)
    {
        // ReSharper disable once ConstantConditionalAccessQualifier
        ContactService = contactService ?? throw new ArgumentNullException(nameof(contactService));
        Mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        ContactSynchronizerService = contactSynchronizerService ?? throw new ArgumentNullException(nameof(contactSynchronizerService));

        Save = ReactiveCommand.Create(() => Contacts
            .Where(c => c.Selected)
            .Select(c => Mapper.Map<RecipientItemViewModel>(c))
            .AsList());

        Add = ReactiveCommand.Create(() => { });

        Close = ReactiveCommand.Create(() => { });

        FetchAll = ReactiveCommand.CreateFromTask(FetchAllAsync);

        Delete = ReactiveCommand.CreateFromTask<string>(DeleteAsync);

        AddManual = ReactiveCommand.Create(() => { });

        AddFromPhoneBook = ReactiveCommand.Create(() => { });

        Sync = ReactiveCommand.CreateFromTask(SyncAllAsync);

        Select = ReactiveCommand.Create<string>((id) =>
        {
            _contactsSource!.Edit(innerList =>
            {
                ContactItemViewModel? c = innerList.FirstOrDefault(item => item.Id == id);
                if (c is not null)
                {
                    c.Selected = true;
                }
            });
        });

        ConfigureReactive();
    }

    public ReadOnlyObservableCollection<ContactItemViewModel> Contacts {
        get => _contacts!;
        set => _contacts = value;
    }
    /// <summary>
    /// Gets a value indicating if there are contacts.
    /// </summary>
    [ObservableAsProperty]
    public bool HasContacts { get; }

    /// <summary>
    /// Gets an observable event containing the ID for the requested edit.
    /// </summary>
    public IObservable<string>? OnEdit { get; private set;  }

    /// <summary>
    /// Gets an observable event emitted when a contact is long pressed.
    /// </summary>
    public IObservable<string>? OnLongPress
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets a command returning the selected contacts as recipients.
    /// </summary>
    public ReactiveCommand<Unit, List<RecipientItemViewModel>> Save { get; }

    /// <summary>
    /// Gets a command to close.
    /// </summary>
    public ReactiveCommand<Unit, Unit> Close { get; }

    /// <summary>
    /// Gets a command to add a contact.
    /// </summary>
    public ReactiveCommand<Unit, Unit> Add { get; }

    /// <summary>
    /// Gets a command to delete a contact.
    /// </summary>
    public ReactiveCommand<string, Unit> Delete { get; }

    /// <summary>
    /// Gets a command to add a contact manually.
    /// </summary>
    public ReactiveCommand<Unit, Unit> AddManual { get; }

    /// <summary>
    /// Gets a command to add a contact from the phone book.
    /// </summary>
    public ReactiveCommand<Unit, Unit> AddFromPhoneBook { get; }

    /// <summary>
    /// Gets a command to fetch all contacts.
    /// </summary>
    public ReactiveCommand<Unit, Unit> FetchAll { get; }

    /// <summary>
    /// Gets a command to select one contact.
    /// </summary>
    public ReactiveCommand<string, Unit> Select { get; }

    /// <summary>
    /// Gets a command to sync.
    /// </summary>
    public ReactiveCommand<Unit, Unit> Sync { get; }

    private IObservable<IChangeSet<ContactItemViewModel>> ContactsOperation =>
        _contactsSource!.Connect();

    private IContactService ContactService { get; }

    private IMapper Mapper { get; }

    private IContactSynchronizerService ContactSynchronizerService { get; }

    private void ConfigureReactive()
    {
        _contactsSource = new DynamicData.SourceList<ContactItemViewModel>();

        var contactsToggleThrottle = this.ContactsOperation.WhenPropertyChanged(i => i.Selected)
            .ToUnit()
            .Throttle(TimeSpan.FromMilliseconds(250));

        this.ContactsOperation
            .SubscribeOn(RxApp.TaskpoolScheduler)
            .Sort(this.BuildSort(), SortOptions.None, resort: contactsToggleThrottle, resetThreshold: 50)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Bind(out this._contacts, 25)
            .DisposeMany()
            .Subscribe();

        this.OnLongPress = this.ContactsOperation.MergeMany(x => x.LongPress);

        this.OnEdit = this.ContactsOperation
            .AutoRefreshOnObservable(item => item.Click)
            .MergeMany(c => c.Click.Select(_ => c.Id));

        _contactsSource.CountChanged
            .Select(count => count != 0)
            .DistinctUntilChanged()
            .ToPropertyEx(this, vm => vm.HasContacts);

        this.WhenAnyObservable(vm => vm.Delete)
            .InvokeCommand(this, vm => vm.Sync);
    }

    private SortExpressionComparer<ContactItemViewModel> BuildSort()
    {
        return SortExpressionComparer<ContactItemViewModel>.Ascending(c => c.FirstName)
            .ThenByAscending(c => c.LastName);
    }

    private async Task DeleteAsync(string contactId, CancellationToken cancellationToken)
    {
        await this.ContactService.RemoveAsync(contactId, cancellationToken);

        this.FetchAll.Execute().Subscribe();
    }

    private async Task FetchAllAsync(CancellationToken cancellationToken)
    {
        List<ContactItemViewModel> contacts = await this.ContactService.GetAllAsync(cancellationToken);

        _contactsSource!.Edit(innerList =>
        {
            innerList.Clear();
            innerList.AddRange(contacts);
        });        
    }

    private async Task SyncAllAsync(CancellationToken cancellationToken)
    {
        try
        {
            await this.ContactSynchronizerService.ForceSyncAllAsync(cancellationToken);

            await this.FetchAllAsync(cancellationToken);
        }
        catch (Api.Client.Exceptions.ObsoleteAppVersionApiException)
        {
            
        }
    }
}
