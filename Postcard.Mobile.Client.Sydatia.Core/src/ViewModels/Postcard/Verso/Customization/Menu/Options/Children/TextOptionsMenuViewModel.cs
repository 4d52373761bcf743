/*
 * Holds a list of options with one current choice, SelectedValue, which starts at the default.
 * Each item's Selected flag compares that item's value with SelectedValue. Every item's Select
 * command feeds back into SelectedValue, so one tap updates the choice, all the flags and
 * SelectedIndex together. Save only signals and changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

using DynamicData.Kernel;

using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Children
{
    public class TextOptionsMenuViewModel<TOptions> : BaseRxViewModel
    {
        [Reactive]
        public TOptions SelectedValue { get; private set; }

        #region Constructors

        public TextOptionsMenuViewModel(
            IList<TOptions> values,
            TOptions defaultValue)
        {
            // A null or empty list throws ArgumentNullException. For a non-nullable value type
            // such as an enum or int, the defaultValue null check is never true.
            if (values is null || !values.Any())
            {
                throw new ArgumentNullException(nameof(values));
            }

            if (defaultValue is null)
            {
                throw new ArgumentNullException(nameof(defaultValue));
            }

            Save =
                ReactiveCommand.Create(() => Unit.Default);

            SelectedValue = defaultValue;

            var selectedOptionsObservable =
                this
                    .WhenAnyValue(vm => vm.SelectedValue);
            
            var options = values;

            Options =
                options
                    .Select((to, i) =>
                    {
                        return new TextOptionItemViewModel<TOptions>(
                            to,
                            selectedOptionsObservable
                                .Select(
                                    option =>
                                    {
                                        // Items equal to the current choice report true. With
                                        // duplicate values, every matching item shows as selected.
                                        return options[i].Equals(option);
                                    }));
                    })
                    .AsList();
            
            Observable
                .Merge(Options.ToObservable().Select(vm => vm.Select.AsObservable()))
                .BindTo(this, vm => vm.SelectedValue);


                // IndexOf returns the first match, or -1 when SelectedValue is not in the list,
                // for example a default colour that is not offered.
                this
                .WhenAnyValue(vm => vm.SelectedValue)
                .Select(v => options.IndexOf(v))
                .ToPropertyEx(this, x => x.SelectedIndex);
        }

        #endregion



        #region Public properties
        
        [ObservableAsProperty]
        public int SelectedIndex { get; }

        public List<TextOptionItemViewModel<TOptions>> Options { get; }
        
        public ReactiveCommand<Unit, Unit> Save { get; }

        #endregion
    }
}
