/*
 * Drives the settings screen. On each activation it asks the delegate whether the user is logged
 * in, builds a fresh source list of setting items, binds that list to Items on the main thread and
 * forwards any item's Click to the delegate. Whenever IsLoggedIn takes a new value,
 * FetchAllSettings replaces the list with the logged-in or logged-out set. Everything subscribed
 * during activation is disposed on deactivation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;
using Postcard.Mobile.Client.Core.ViewModels.Generated;
using Postcard.Mobile.Client.Core.ViewModels.Settings.Item;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings
{
    public class SettingsViewModel : BaseRxViewModelLocalized<SettingsLocalizedModel>, IActivatableViewModel
    {
        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        /// <summary>
        /// This is recreated inside WhenActivated and stays null until the first activation.
        /// </summary>
        private SourceList<SettingsItemViewModel> _itemsSource;
        private ReadOnlyObservableCollection<SettingsItemViewModel> _items;
        public ReadOnlyObservableCollection<SettingsItemViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
            }
        }

        /// <summary>
        /// Connect runs on every read, so each pipeline below gets its own change-set stream from
        /// the current _itemsSource.
        /// </summary>
        private IObservable<IChangeSet<SettingsItemViewModel>> ItemsOperations =>
            _itemsSource.Connect();

        private WeakReference<SettingsViewModelDelegate> _weakDelegate;

        public SettingsViewModel()
        {
            // With no delegate set, the command completes at once without doing anything.
            OnDeleteMyAccount = ReactiveCommand.CreateFromTask(cancellationToken => this.Delegate?.DeleteMyAccountAsync(cancellationToken) ?? Task.CompletedTask);
            FetchAllSettings = ReactiveCommand.Create(() =>
            {
                _itemsSource.Edit(innerList =>
                {
                    innerList.Clear();
                    innerList.AddRange(IsLoggedIn ? GeneratedViewModels.SettingsItemViewModelsLoggedIn : GeneratedViewModels.SettingsItemViewModelsLoggedOut);
                });
            });
            OnCheckLogInStatusCommand = ReactiveCommand.CreateFromTask(IsLoggedInAsync);
            OnLogoutClickCommand = ReactiveCommand.CreateFromTask(LogOutAsync);
            ConfigureReactive();
        }

        private void ConfigureReactive()
        {
            this.WhenActivated(disposeBag =>
            {
                OnCheckLogInStatusCommand
                    .Execute()
                    .Subscribe()
                    .DisposeWith(disposeBag);

                // The list must be created before the pipelines and before the IsLoggedIn
                // subscription that invokes FetchAllSettings, because both read _itemsSource.
                _itemsSource = new SourceList<SettingsItemViewModel>()
                    .DisposeWith(disposeBag);

                ItemsOperations
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .SubscribeOn(RxApp.TaskpoolScheduler)
                    .Bind(out _items)
                    .DisposeMany()
                    .Subscribe()
                    .DisposeWith(disposeBag);


                // MergeMany subscribes to each item's Click only while that item is in the list.
                // It maps every click to the item itself, so the delegate learns which entry was
                // tapped.
                ItemsOperations
                    .AutoRefreshOnObservable(item => item.Click)
                    .MergeMany(x => x.Click.Select(_ => x))
                    .Subscribe(item =>
                    {
                        Delegate?.OnSettingsItemClick(item);
                    })
                    .DisposeWith(disposeBag);
                
                // WhenAnyValue emits the current value on subscription, so every activation loads
                // the list once. After that, DistinctUntilChanged reloads it only when the login
                // state actually flips.
                this
                    .WhenAnyValue(x => x.IsLoggedIn)
                    .DistinctUntilChanged()
                    .ToUnit()
                    .InvokeCommand(FetchAllSettings)
                    .DisposeWith(disposeBag);
            });    
        }

        public string Title => LocalizedModel.Title;

        /// <summary>
        /// The delegate is held through a WeakReference, so this view model does not keep it alive.
        /// Once it is collected, the getter returns null and the ?. calls above do nothing.
        /// </summary>
        public SettingsViewModelDelegate? Delegate
        {
            private get
            {
                SettingsViewModelDelegate? @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate =
                new WeakReference<SettingsViewModelDelegate>(value);
        }
        
        public string FaqUrl => LocalizedModel.UrlFaq;
        public string CGUs => LocalizedModel.UrlCgu;
        public string HelpDeskNumber => LocalizedModel.HelpdeskPhoneNumber;

        [Reactive]
        public bool IsLoggedIn { get; set; }

        #region Private
        private async Task IsLoggedInAsync()
        {
            IsLoggedIn = await Delegate.IsLoggedInAsync();
        }
        /// <summary>
        /// A successful logout sets IsLoggedIn to false, which, through the subscription in
        /// ConfigureReactive, swaps in the logged-out items. A failed logout leaves IsLoggedIn
        /// true.
        /// </summary>
        private async Task<bool> LogOutAsync()
        {
            var hasLogout = await Delegate.LogoutAsync();
            IsLoggedIn = !hasLogout;
            return hasLogout;
        }
        #endregion

        private ReactiveCommand<Unit, Unit> FetchAllSettings { get; }

        private ReactiveCommand<Unit, Unit> OnCheckLogInStatusCommand { get; }
        public ReactiveCommand<Unit, bool> OnLogoutClickCommand { get; }
        public ReactiveCommand<Unit, Unit> OnDeleteMyAccount { get; }
    }
}
