/*
 * Wraps one selectable option. Select emits the option, and Selected reflects a caller-supplied
 * bool stream that the owning menu derives from its current choice.
 */
using System;
using System.Reactive;

using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options
{
    public class TextOptionItemViewModel<TOption> : BaseRxViewModel
    {
        [Reactive]
        public TOption Option { get; private set; }


        #region Constructors

        public TextOptionItemViewModel(
            TOption option,
            IObservable<bool> isSelected)
        {
            // The lambda reads Option when the command runs, not when it is created, so assigning
            // Option afterwards still makes the command emit it.
            Select =
                ReactiveCommand.Create(() => Option);

            Option = option;

            isSelected
                .ToPropertyEx(
                this,
                v => v.Selected);
        }

        #endregion


        #region Public properties

        public ReactiveCommand<Unit, TOption> Select { get; }

        [ObservableAsProperty]
        public bool Selected { get; }

        #endregion
    }
}
