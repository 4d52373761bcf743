/*
 * Drives the settings screen. On each activation it asks the delegate whether the user is logged
 * in and builds a fresh item list. It refills that list with the logged-in or logged-out set of
 * generated items whenever IsLoggedIn changes. Item clicks and the account actions go to a weakly
 * held delegate, and logging out flips IsLoggedIn, which in turn swaps the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Generated;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings
{

	public class SettingsViewModel : BaseRxViewModelLocalized<SettingsLocalizedModel>, IActivatableViewModel
	{
		#region Constructor

		public SettingsViewModel()
		{
			// Without a delegate the command completes at once and does nothing.
			OnDeleteMyAccount = ReactiveCommand.CreateFromTask(
                cancellationToken => Delegate?.DeleteMyAccountAsync(cancellationToken) ?? Task.CompletedTask);
			ConfigureReactive();
		}
		#endregion Constructor

		#region Reactive

        private void ConfigureReactive()
		{
			this.WhenActivated(disposeBag =>
			{
				// IsLoggedInAsync fetches our IsLoggedIn value
				OnCheckLogInStatusCommand.Execute().Subscribe().DisposeWith(disposeBag);

                // Created anew for each activation and disposed with it. It must exist before
                // ItemsOperations is read, because that property connects to this list.
                _itemsSource = new SourceList<SettingsItemViewModel>().DisposeWith(disposeBag);

                // Mirrors the list into Items on the main thread. DisposeMany disposes each item
                // once it is removed, as happens when FetchAllSettings clears the list.
                ItemsOperations
                    .SubscribeOn(RxApp.TaskpoolScheduler)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Bind(out _items)
                    .DisposeMany()
                    .Subscribe()
                    .DisposeWith(disposeBag);

				// AutoRefreshOnObservable together with MergeMany turns every item's Click into
				// one stream of clicked items, so items added later are wired up as well.
				ItemsOperations
					.AutoRefreshOnObservable(item => item.Click)
					.MergeMany(x => x.Click.Select(_ => x))
					.Subscribe(item => Delegate?.OnSettingsItemClick(item))
					.DisposeWith(disposeBag);


				// WhenAnyValue emits the current value on subscription, so the list is filled at
				// once with the set matching IsLoggedIn and refilled on each later change.
				this.WhenAnyValue(x => x.IsLoggedIn).DistinctUntilChanged()
					.ToUnit()
					.InvokeCommand(FetchAllSettings)
					.DisposeWith(disposeBag);

			});
		}

        private SourceList<SettingsItemViewModel> _itemsSource;
        private ReadOnlyObservableCollection<SettingsItemViewModel> _items;
        public ReadOnlyObservableCollection<SettingsItemViewModel> Items { get => _items; set => _items = value; }
        /// <summary>
        /// Each read opens a new connection to _itemsSource, so the two pipelines above observe the
        /// list independently.
        /// </summary>
        private IObservable<IChangeSet<SettingsItemViewModel>> ItemsOperations => _itemsSource.Connect();
        #endregion Reactive

        #region IActivatableViewModel

        public ViewModelActivator Activator { get; } = new();

		#endregion IActivatableViewModel

		#region Properties

		public string Title => LocalizedModel.Title;

        private WeakReference<SettingsViewModelDelegate> _weakDelegate;
        public SettingsViewModelDelegate Delegate
        {
            // Returns null when no delegate was set or when its target has been collected.
            private get
            {
                SettingsViewModelDelegate settingsViewModelDelegate = null;
                _weakDelegate?.TryGetTarget(out settingsViewModelDelegate);
                return settingsViewModelDelegate;
            }
            set => _weakDelegate = new WeakReference<SettingsViewModelDelegate>(value);
        }

		public string FaqUrl => LocalizedModel.UrlFaq;

		public string CGUs => LocalizedModel.UrlCgu;

		public string HelpDeskNumber => LocalizedModel.HelpdeskPhoneNumber;

        [ReactiveAttribute]
        public bool IsLoggedIn { get; set; }

		#endregion Properties

		#region Commands

        private async Task IsLoggedInAsync() => IsLoggedIn = await Delegate.IsLoggedInAsync();
        private async Task<bool> LogOutAsync()
        {
            var res = await Delegate.LogoutAsync();
            // A successful logout sets IsLoggedIn to false, which triggers the list swap set up in
            // ConfigureReactive.
            IsLoggedIn = !res;
            return res;
        }
        /// <summary>
        /// A new command is built on each read. Clear and AddRange run inside one Edit, so
        /// subscribers see a single change set rather than an empty list in between.
        /// </summary>
        private ReactiveCommand<Unit, Unit> FetchAllSettings => ReactiveCommand.Create(
			() => _itemsSource.Edit(innerList =>
            {
				innerList.Clear();
				innerList.AddRange(IsLoggedIn
					? GeneratedViewModels.SettingsItemViewModelsLoggedIn
					: GeneratedViewModels.SettingsItemViewModelsLoggedOut);
            }));

        private ReactiveCommand<Unit, Unit> OnCheckLogInStatusCommand =>
            ReactiveCommand.CreateFromTask(IsLoggedInAsync);
        public ReactiveCommand<Unit, bool> OnLogoutClickCommand => ReactiveCommand.CreateFromTask(LogOutAsync);
        public ReactiveCommand<Unit, Unit> OnDeleteMyAccount { get; }
        #endregion Commands
    }
}
