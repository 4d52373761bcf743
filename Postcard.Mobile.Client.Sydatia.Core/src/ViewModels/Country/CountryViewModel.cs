/*
 * Loads countries from a delegate when the view activates and exposes them sorted by name for
 * binding, plus a lookup grouped by first letter. Activation creates the source list, wires a
 * sorted binding and a click pipeline to it, then runs the fetch, and deactivation disposes them.
 * Clicks reach the delegate either from an item's own Click command or from a section and row pair
 * into the grouped lookup.
 */
using DynamicData;
using DynamicData.Binding;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Country;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country
{
    public class CountryViewModel : BaseRxViewModelLocalized<CountryLocalizedModel>, IActivatableViewModel
    {
        WeakReference<ICountryViewModelDelegate> _weakDelegate;

        public ICountryViewModelDelegate Delegate
        {
            private get
            {
                ICountryViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<
        ICountryViewModelDelegate>(value);
        }


        /// <summary>
        /// Created in each activation; it stays null before the first one.
        /// </summary>
        private SourceList<CountryItemViewModel> _countriesSource;

        private ReadOnlyObservableCollection<CountryItemViewModel> _countries;

        [Obsolete]
        private Dictionary<string, List<CountryItemViewModel>> _indexedTableItems;

        private IObservable<IChangeSet<CountryItemViewModel>> CountriesOperations => _countriesSource.Connect();

  
        public ReadOnlyObservableCollection<CountryItemViewModel> Countries
        {
            get => _countries;
            set => _countries = value;
        }





        [Obsolete]
        public Dictionary<string, List<CountryItemViewModel>> IndexedTableItems
        {
            get => _indexedTableItems;
            set => _indexedTableItems = value;
        }


        [Obsolete]
        public string[] Keys { get; set; }
        public ViewModelActivator Activator { get; } = new ViewModelActivator();
        public CountryViewModel()
        {
            Keys = new string[0];
            ConfigureReactive();

        }

        private void ConfigureReactive()
        {
            this.WhenActivated((disposeBag) =>
            {
                // The source must exist before CountriesOperations is read, because that property
                // connects to it.
                _countriesSource = new SourceList<CountryItemViewModel>().DisposeWith(disposeBag);
                        // Changes are sorted off the UI thread and then applied to Countries on
                        // the main thread, where bound views must update.
                        CountriesOperations

                            .SubscribeOn(RxApp.TaskpoolScheduler)
                            .Sort(BuildSort())
                            .ObserveOn(RxApp.MainThreadScheduler)
                            .Bind(out _countries)
                            .DisposeMany()
                            .Subscribe()
                            .DisposeWith(disposeBag);

                // MergeMany subscribes to each listed item's Click and emits that item, so
                // executing any item's command reports the item to the delegate.
                CountriesOperations


                    .AutoRefreshOnObservable(item => item.Click)
                    .MergeMany(x => x.Click.Select(_ => x))
                  .Subscribe(city =>
                  {
                      Delegate?.OnCountryClick(city);

                  }).DisposeWith(disposeBag);

                // Fetch runs last so both pipelines above already observe the loaded items.
                FetchAllCountries.Execute()
                    .Subscribe().DisposeWith(disposeBag);


            });
        }


        private SortExpressionComparer<CountryItemViewModel> BuildSort() =>
            SortExpressionComparer<CountryItemViewModel>.Ascending(c => c.Name);
  
        ReactiveCommand<Unit, Unit> FetchAllCountries => ReactiveCommand.CreateFromTask(async () =>
        {
            // Without a delegate nothing loads and Countries stays empty.
            var @delegate = Delegate;
            if (@delegate == null)
                return;
            var countries = await @delegate.GetCountriesAsync();

            var items = countries;
            // Clear and add happen in one Edit, so subscribers get a single change set and see the
            // full new list at once.
            _countriesSource.Edit(innerList =>
            {
                innerList.Clear();
                innerList.AddRange(items);
            });

            // Groups by the first character of each name, case-sensitive, in the delegate's order;
            // for example, Chile, China and Peru give keys C and P.
            var indexedItems = new Dictionary<string, List<CountryItemViewModel>>();

            items.ForEach(country =>
            {

                if (indexedItems.ContainsKey(country.Name[0].ToString()))
                    indexedItems[country.Name[0].ToString()].Add(country);
                else
                    indexedItems.Add(country.Name[0].ToString(), new List<CountryItemViewModel>() { country });
            });

            IndexedTableItems = indexedItems;
            Keys = indexedItems.Keys.ToArray();
        });

        public ReactiveCommand<Tuple<int, int>, Unit> CountryIndexedClickCommand => ReactiveCommand.Create<Tuple<int, int>>((tuple) =>
        {

            // Item1 picks a key from Keys and Item2 a row in that group; with the example above,
            // (0, 1) selects China.
            Delegate?.OnCountryClick(IndexedTableItems[Keys[tuple.Item1]][tuple.Item2]);

        });

    }
}
