using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using DynamicData;
using DynamicData.Binding;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Core.Delegate.Recipients;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Unit = System.Reactive.Unit;

namespace Postcard.Mobile.Client.Core.ViewModels.Recipients;
/// <inheritdoc />
/// <summary>
/// Class RecipientListViewModel.
/// Implements the <see cref="T:Postcard.Mobile.Client.Core.ViewModels.BaseRxViewModel" />
/// </summary>
/// <seealso cref="T:Postcard.Mobile.Client.Core.ViewModels.BaseRxViewModel" />
[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
[SuppressMessage("ReSharper", "UnusedMember.Global")]
[SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
public class RecipientListViewModel : BaseRxViewModel
{
    private WeakReference<IRecipientListViewModelDelegate> _weakDelegate = new(null!);
    /// <summary>
    /// The recipients source
    /// </summary>
    private SourceList<RecipientItemViewModel> _recipientsSource = new();
    /// <summary>
    /// The recipients
    /// </summary>
    private ReadOnlyObservableCollection<RecipientItemViewModel> _recipients;

    /// <summary>
    /// Gets the recipients operations.
    /// </summary>
    /// <value>The recipients operations.</value>
    private IObservable<IChangeSet<RecipientItemViewModel>> RecipientsOperations => _recipientsSource
        .Connect();

    /// <summary>
    /// Initializes a new instance of the <see cref="RecipientListViewModel"/> class.
    /// </summary>
    public RecipientListViewModel()
    {
        SetupBindings();
    }

    /// <summary>
    /// Gets or sets the card identifier.
    /// </summary>
    /// <value>The card identifier.</value>
    public int CardId { get; set; }

    /// <summary>
    /// Gets or sets the delegate.
    /// </summary>
    /// <value>The delegate.</value>
    [JsonIgnore]
    public IRecipientListViewModelDelegate? Delegate
    {
        private get
        {
            IRecipientListViewModelDelegate? realDelegate = null;
            _weakDelegate?.TryGetTarget(out realDelegate);
            return realDelegate;
        }
        set => _weakDelegate = new WeakReference<IRecipientListViewModelDelegate>(value!);
    }

    /// <summary>
    /// Gets the recipients.
    /// </summary>
    /// <value>The recipients.</value>
    public ReadOnlyObservableCollection<RecipientItemViewModel> Recipients
    {
        set => _recipients = value;
        get => _recipients;
    }

    /// <summary>
    /// Gets a value indicating whether this instance has recipients.
    /// </summary>
    /// <value><c>true</c> if this instance has recipients; otherwise, <c>false</c>.</value>
    [ObservableAsProperty]
    public bool HasRecipients { get; }

    /// <summary>
    /// Gets the fetch all.
    /// </summary>
    /// <value>The fetch all.</value>
    public ReactiveCommand<Unit, Unit> FetchAll => ReactiveCommand.CreateFromTask(async () =>
    {
        var items = await Delegate.GetAllRecipientsAsync();
        _recipientsSource.Edit(innerList =>
        {
            innerList.Clear();
            innerList.AddRange(items);
        });
        
        if (!items.Any())
        {
            Delegate.OnOpenContacts();
        }
    });

    /// <summary>
    /// Gets the delete.
    /// </summary>
    /// <value>The delete.</value>
    public ReactiveCommand<int, Unit> Delete => ReactiveCommand
        .CreateFromTask<int>(
            async recipientId =>
            {
                await Delegate.OnDeleteRecipientAsync(recipientId);
                var items = await Delegate.GetAllRecipientsAsync();
                _recipientsSource.Edit(innerList =>
                {
                    innerList.Clear();
                    innerList.AddRange(items);
                });
            });

    /// <summary>
    /// Gets the add.
    /// </summary>
    /// <value>The add.</value>
    public ReactiveCommand<List<RecipientItemViewModel>, Unit> Add => ReactiveCommand
        .CreateFromTask(
            async (List<RecipientItemViewModel> recipients) => 
            {
                await Delegate.AddRecipientsAsync(CardId, recipients);
                var items = await Delegate.GetAllRecipientsAsync();
                _recipientsSource.Edit(innerList =>
                {
                    innerList.Clear();
                    innerList.AddRange(items);
                });
                return Unit.Default;
            });

    /// <summary>
    /// Gets the open contacts.
    /// </summary>
    /// <value>The open contacts.</value>
    public ReactiveCommand<Unit, Unit> OpenContacts => ReactiveCommand.Create(() =>
    {
        Delegate.OnOpenContacts();
    });

    /// <summary>
    /// Gets the close.
    /// </summary>
    /// <value>The close.</value>
    public ReactiveCommand<Unit, Unit> Close => ReactiveCommand.Create(() =>
    {
        Delegate.OnClose();
    });

    /// <summary>
    /// Setups the bindings.
    /// </summary>
    private void SetupBindings()
    {
        RecipientsOperations
            .SubscribeOn(RxApp.TaskpoolScheduler)
            .Sort(BuildSort(), SortOptions.None, resetThreshold: 50)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Bind(out _recipients, 25)
            .DisposeMany()
            .Subscribe();

        _recipientsSource.CountChanged
            .Select(count => count != 0)
            .DistinctUntilChanged()
            .ToPropertyEx(this, r => r.HasRecipients);
    }

    /// <summary>
    /// Builds the sort.
    /// </summary>
    /// <returns>SortExpressionComparer&lt;RecipientItemViewModel&gt;.</returns>
    private SortExpressionComparer<RecipientItemViewModel> BuildSort() => SortExpressionComparer<RecipientItemViewModel>
        .Ascending(r => r.FirstName!)
        .ThenByAscending(r => r.LastName!);
}
