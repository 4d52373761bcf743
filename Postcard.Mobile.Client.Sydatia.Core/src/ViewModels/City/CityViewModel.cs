/*
 * Drives a searchable city list. On activation it creates a source list, filters it by the
 * throttled search text, sorts by postal code then name, and binds the result to Cities on the
 * main thread. Cities are loaded through the delegate on each activation, and clicks on items are
 * forwarded to the delegate. Everything built in WhenActivated is disposed on deactivation, and
 * the source list is recreated on the next activation.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using DynamicData;
using DynamicData.Binding;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.City;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.City
{
    public class CityViewModel : BaseRxViewModelLocalized<CityLocalizedModel>, IActivatableViewModel
    {
        #region Delegate

        /// <summary>
        /// Held weakly so the view model does not keep the delegate alive. The getter returns null
        /// when none was set or the target was collected.
        /// </summary>
        private WeakReference<ICityViewModelDelegate> _weakDelegate;

        public ICityViewModelDelegate Delegate
        {
            private get
            {
                ICityViewModelDelegate result = null;
                this._weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => this._weakDelegate = new WeakReference<ICityViewModelDelegate>(value);
        }

        #endregion
        
        #region Public properties
        
        [Reactive]
        public string SearchText { get; set; }
        
        #endregion
        
        #region Private properties
        
        private SourceList<CityItemViewModel> _citiesSource;
        private ReadOnlyObservableCollection<CityItemViewModel> _filteredCities;
        
        /// <summary>
        /// Each read opens a new Connect subscription on the current source list, so it can be used
        /// only after activation has created _citiesSource.
        /// </summary>
        private IObservable<IChangeSet<CityItemViewModel>> CitiesOperations => this._citiesSource.Connect();
        private ObservableAsPropertyHelper<ReadOnlyObservableCollection<CityItemViewModel>> _cities;
        public ReadOnlyObservableCollection<CityItemViewModel> Cities => this._cities.Value;

        #endregion

        #region IActivatableViewModel implementation

        public ViewModelActivator Activator { get; } = new();

        #endregion
        
        #region Constructors

        public CityViewModel()
        {
            this.ConfigureReactive();
        }
        private void ConfigureReactive()
        {
            this.WhenActivated(disposeBag =>
            {
                this._citiesSource = new SourceList<CityItemViewModel>().DisposeWith(disposeBag);
                
                // Publish shares one throttled stream between the filter and the Cities property.
                // Nothing flows until Connect runs below, after both subscribers are attached.
                // WhenAnyValue emits the current value first, so the filter starts as match-all
                // once 250 ms pass.
                var search = this.WhenAnyValue(vm => vm.SearchText)
                    .Throttle(TimeSpan.FromMilliseconds(250), RxApp.TaskpoolScheduler)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Publish();

                var searchPredicate = search
                    .Select(this.BuildFilter);
                
                // Each new predicate re-filters the whole list. Bind keeps _filteredCities in step
                // on the main thread, and DisposeMany disposes items as they leave.
                this.CitiesOperations
                    .SubscribeOn(RxApp.TaskpoolScheduler)
                    .Filter(searchPredicate)
                    .Sort(BuildSort())
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Bind(out this._filteredCities)
                    .DisposeMany()
                    .Subscribe()
                    .DisposeWith(disposeBag);
                
                // Each search re-emits the same bound collection, whose contents Bind already
                // updates, starting from _filteredCities.
                search.Select(q => this._filteredCities)
                    .ToProperty(this, vm => vm.Cities, out this._cities, this._filteredCities)
                    .DisposeWith(disposeBag);
                
                search
                    .Connect()
                    .DisposeWith(disposeBag);
                
                // Subscribes to every current item's Click and emits the clicked item, so items
                // added later are also forwarded.
                this.CitiesOperations
                    .AutoRefreshOnObservable(item => item.Click)
                    .MergeMany(x => x.Click.Select(_ => x))
                    .Subscribe(city =>
                    {
                        this.Delegate?.OnCityClick(city);
                    })
                    .DisposeWith(disposeBag);
                
                // Fetches on every activation, and if no delegate is set at that moment the list
                // stays empty.
                this.FetchAllCitiesCommand.Execute().Subscribe()
                    .DisposeWith(disposeBag);
            });
        }

        /// <summary>
        /// Whitespace-only text matches everything. Otherwise, for "bru", an upper-cased name is
        /// tested with StringExtensions.Contains against "BRU", and the postal code is tested
        /// case-sensitively against "bru". A null Name or PostalCode throws.
        /// </summary>
        private Func<CityItemViewModel, bool> BuildFilter(string searchText)
        {
            if (string.IsNullOrWhiteSpace(searchText))
                return _ => true;
            
            return item => StringExtensions.Contains(item.Name.ToUpper(), searchText.Trim().ToUpper()) || item.PostalCode.Contains(searchText.Trim());
        }
        
        /// <summary>
        /// Postal codes compare as strings, so "1000" sorts before "900", and equal codes are
        /// ordered by name.
        /// </summary>
        private SortExpressionComparer<CityItemViewModel> BuildSort()
        {
            return SortExpressionComparer<CityItemViewModel>
                .Ascending(c =>  c.PostalCode).ThenByAscending(c => c.Name);
        }
        
        #endregion

        #region Commands

        /// <summary>
        /// A new command is created on every read of this property.
        /// </summary>
        public ReactiveCommand<CityItemViewModel, System.Reactive.Unit> CityClickCommand => ReactiveCommand.Create<CityItemViewModel>((item) =>
        {
            this.Delegate?.OnCityClick(item);
        });
        
        /// <summary>
        /// Also built anew on each read. The delegate is read once, and Edit clears and refills the
        /// list in one change set, so subscribers see no empty intermediate state.
        /// </summary>
        private ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FetchAllCitiesCommand => ReactiveCommand.CreateFromTask(async () =>
        {
            var @delegate = this.Delegate;
            if (@delegate == null)
                return;
            var cities = await @delegate.GetCityAsync();
            var items = cities;
            
            this._citiesSource.Edit(innerList =>
            {
                innerList.Clear();
                innerList.AddRange(items);
            });
        });

        #endregion
    }
}
