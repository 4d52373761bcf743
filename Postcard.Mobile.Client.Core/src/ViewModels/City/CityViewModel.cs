/*
 * Lists cities for the user to pick from. While active, it loads all cities from its delegate into
 * a source list, filters them by the throttled search text, sorts them by postal code then name,
 * and forwards item clicks to the delegate. Every pipeline is built inside WhenActivated and
 * disposed with it, so Cities has a value only after activation.
 */
using DynamicData;
using DynamicData.Binding;
using Postcard.Mobile.Client.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.LocalizedModel.City;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Postcard.Mobile.Client.Core.ViewModels.City
{
    public class CityViewModel : BaseRxViewModelLocalized<CityLocalizedModel>, IActivatableViewModel
    {
        /// <summary>
        /// The delegate is held through a weak reference, and the getter returns null when it was
        /// never set or has been collected.
        /// </summary>
        WeakReference<ICityViewModelDelegate> _weakDelegate;

  
        public ICityViewModelDelegate Delegate
        {
            private get
            {
                ICityViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<
        ICityViewModelDelegate>(value);
        }


        private SourceList<CityItemViewModel> _citiesSource;

        private ReadOnlyObservableCollection<CityItemViewModel> _filteredCities;

        private ObservableAsPropertyHelper<ReadOnlyObservableCollection<CityItemViewModel>> _cities;


        private IObservable<IChangeSet<CityItemViewModel>> CitiesOperations => _citiesSource.Connect();

        [Reactive]
        public string SearchText { get; set; }

        public ReadOnlyObservableCollection<CityItemViewModel> Cities => _cities.Value;
        public ViewModelActivator Activator { get; } = new ViewModelActivator();
        public CityViewModel()
        {
            ConfigureReactive();

        }

        private void ConfigureReactive()
        {
            this.WhenActivated((disposeBag) =>
            {
                _citiesSource = new SourceList<CityItemViewModel>().DisposeWith(disposeBag);

                // The search text is throttled to 250 ms on the task pool and published, so the
                // filter and the Cities property share one subscription. Nothing flows until
                // Connect is called below.
                var searchQuery = this.WhenAnyValue(vm => vm.SearchText)
                                      .Throttle(TimeSpan.FromMilliseconds(250), RxApp.TaskpoolScheduler)
                                      .ObserveOn(RxApp.MainThreadScheduler).Publish();

                var filter = searchQuery.Select(BuildFilter);

                        // Each search value swaps in a new filter predicate, and the filtered,
                        // sorted result is bound into _filteredCities on the main thread.
                        CitiesOperations

                            .SubscribeOn(RxApp.TaskpoolScheduler)
                            .Filter(filter)
                            .Sort(BuildSort())
                            .ObserveOn(RxApp.MainThreadScheduler)
                            .Bind(out _filteredCities)
                            .DisposeMany()
                            .Subscribe()
                            .DisposeWith(disposeBag);


                // Cities always points at the same bound collection; each search emission only
                // re-raises the property, which starts out seeded with that collection.
                searchQuery.Select(q => _filteredCities)
                .ToProperty(this, vm => vm.Cities, out _cities, _filteredCities).DisposeWith(disposeBag);

                searchQuery.Connect()
                           .DisposeWith(disposeBag);

                // MergeMany turns each item's Click stream into a stream of that item, so a tap on
                // any city reaches OnCityClick.
                CitiesOperations


                    .AutoRefreshOnObservable(item => item.Click)
                    .MergeMany(x => x.Click.Select(_ => x))
                  .Subscribe(city =>
                  {
                      Delegate?.OnCityClick(city);

                  }).DisposeWith(disposeBag);

                // Runs once per activation. The fetch returns early when there is no delegate, so
                // Delegate must be set before activation for the list to fill.
                FetchAllCitiesCommand.Execute()
                    .Subscribe().DisposeWith(disposeBag);


            });
        }


        /// <summary>
        /// Blank text keeps every city. Otherwise a city matches when its upper-cased name contains
        /// the upper-cased trimmed text, or its postal code contains the trimmed text; for example
        /// " 10 " matches postal code 1000.
        /// </summary>
        private Func<CityItemViewModel, bool> BuildFilter(string searchText)
        {
            if (string.IsNullOrWhiteSpace(searchText))
                return _ => true;

            return item => StringExtensions.Contains(item.Name.ToUpper(), searchText.Trim().ToUpper()) || item.PostalCode.Contains(searchText.Trim());
        }

        private SortExpressionComparer<CityItemViewModel> BuildSort() =>
            SortExpressionComparer<CityItemViewModel>.Ascending(c => c.PostalCode).ThenByAscending(c => c.Name);

        public ReactiveCommand<CityItemViewModel, Unit> CityClickCommand => ReactiveCommand.Create<CityItemViewModel>((item) =>
        {

            Delegate?.OnCityClick(item);

        });

        ReactiveCommand<Unit, Unit> FetchAllCitiesCommand => ReactiveCommand.CreateFromTask(async () =>
        {
            var @delegate = Delegate;
            if (@delegate == null)
                return;
            var citiesList = await @delegate.GetCityAsync();

            var items = citiesList;
            // Edit applies the clear and the add as one change set, so the filter sees the list
            // replaced in a single update.
            _citiesSource.Edit(innerList =>
            {
                innerList.Clear();
                innerList.AddRange(items);
            });
        });
    }
}
