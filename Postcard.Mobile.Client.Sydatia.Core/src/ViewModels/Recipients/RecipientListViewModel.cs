/*
 * Keeps a sorted, bindable list of recipients for one card, with all data coming from a weakly
 * held delegate. The constructor calls SetupBindings, which links a DynamicData source list to
 * Recipients through a sort on first and last name and derives HasRecipients from the list count.
 * The FetchAll, Delete and Add commands each let the delegate read or change the stored recipients
 * and then replace the whole source list with what GetAllRecipientsAsync returns, so the source
 * list mirrors the delegate's latest data.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using DynamicData;
using DynamicData.Binding;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients
{
    public class RecipientListViewModel : BaseRxViewModel
    {
        /// <summary>
        /// Held weakly so the view model does not keep its delegate alive.
        /// </summary>
        private WeakReference<IRecipientListViewModelDelegate> _weakDelegate;
        private SourceList<RecipientItemViewModel> _recipientsSource;
        private ReadOnlyObservableCollection<RecipientItemViewModel> _recipients;
        private readonly bool _isLoading;
        private ObservableAsPropertyHelper<bool> hasRecipients;

        /// <summary>
        /// Each read calls Connect, giving a fresh stream of change sets from the source list.
        /// </summary>
        private IObservable<IChangeSet<RecipientItemViewModel>> RecipientsOperations { get { return _recipientsSource.Connect();} }

        public RecipientListViewModel()
        {
            SetupBindings();
        }
        public int CardId { get; set; }

        [JsonIgnore]
        public IRecipientListViewModelDelegate Delegate
        {
            private get
            {
                // Returns null when no delegate was set or its target has been collected; the
                // commands call it without a null check, so a live delegate must be set before
                // they run.
                IRecipientListViewModelDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new WeakReference<IRecipientListViewModelDelegate>(value);
        }

        public ReadOnlyObservableCollection<RecipientItemViewModel> Recipients
        {
            get { return _recipients; }
            set { _recipients = value; }
        }

        [ObservableAsProperty]
        public bool HasRecipients => hasRecipients?.Value ?? false;

        public ReactiveCommand<Unit, Unit> FetchAll
        {
            get
            {
                // Each read builds a new command; running it replaces the list with the delegate's
                // recipients and, when there are none, asks the delegate to open contacts.
                return ReactiveCommand.CreateFromTask(async () =>
                {
                    var items = await Delegate.GetAllRecipientsAsync();

                    // Clear and AddRange inside one Edit reach subscribers as a single change set
                    // rather than one change per item.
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
            }
        }

        public ReactiveCommand<int, Unit> Delete
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async (int recipientId) =>
                {
                    // The list is refetched after the delete rather than removing the item
                    // locally, so it matches the delegate's data.
                    await Delegate.OnDeleteRecipientAsync(recipientId);

                    var items = await Delegate.GetAllRecipientsAsync();

                    _recipientsSource.Edit(innerList =>
                    {
                        innerList.Clear();
                        innerList.AddRange(items);
                    });
                });
            }
        }

        public ReactiveCommand<List<RecipientItemViewModel>, Unit> Add
        {
            get
            {
                return ReactiveCommand.CreateFromTask<List<RecipientItemViewModel>, Unit>(
                    async (List<RecipientItemViewModel> recipients) =>
                    {
                        // A newly constructed CancellationToken can never be cancelled, so nothing
                        // here can stop the add once started.
                        await Delegate.AddRecipientsAsync(CardId, recipients, new CancellationToken());

                        var items = await Delegate.GetAllRecipientsAsync();
                        _recipientsSource.Edit(innerList =>
                        {
                            innerList.Clear();
                            innerList.AddRange(items);
                        });

                        return Unit.Default;
                    });
            }
        }

        public ReactiveCommand<Unit, Unit> OpenContacts
        {
            get
            {
                return ReactiveCommand.Create(() =>
                {
                    Delegate.OnOpenContacts();
                });
            }
        }

        public ReactiveCommand<Unit, Unit> Close
        {
            get
            {
                return ReactiveCommand.Create(() => Delegate.OnClose());
            }
        }

        private void SetupBindings()
        {
            _recipientsSource = new SourceList<RecipientItemViewModel>();
            // Sorting runs off the UI thread and ObserveOn hands the sorted changes back to the
            // main thread before Bind updates Recipients; DisposeMany disposes removed items that
            // implement IDisposable, which happens on every refresh because each command clears
            // the list.
            RecipientsOperations
                .SubscribeOn(RxApp.TaskpoolScheduler)
                .Sort(BuildSort(), SortOptions.None)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _recipients)
                .DisposeMany()
                .Subscribe();

            // HasRecipients changes only when the count crosses zero: going from 0 to 3 emits
            // true, but going from 3 to 5 emits nothing new.
            _recipientsSource.CountChanged
                .Select(count => count != 0)
                .DistinctUntilChanged()
                .ToPropertyEx(this, r => r.HasRecipients);
        }

        /// <summary>
        /// Orders by FirstName and breaks ties with LastName, so Anna Zed, Bob Adams and Anna Bell
        /// sort as Anna Bell, Anna Zed, Bob Adams.
        /// </summary>
        private SortExpressionComparer<RecipientItemViewModel> BuildSort() =>
            SortExpressionComparer<RecipientItemViewModel>
                .Ascending(r => r.FirstName)
                .ThenByAscending(r => r.LastName);
    }
}
