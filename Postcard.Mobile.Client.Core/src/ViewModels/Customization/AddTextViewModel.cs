/*
 * Backs the add-text colour picker. It exposes a fixed grid of AddTextItemViewModel swatches,
 * tracks the chosen swatch, the text and a colour as reactive properties, and holds its delegate
 * only weakly. The constructor picks the first swatch as the default selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Delegate.Customization;
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public class AddTextViewModel : BaseRxViewModelLocalized<AddTextLocalizedModel>
    {
        /// <summary>
        /// A weak reference, so this view model does not keep its delegate alive.
        /// </summary>
        private WeakReference<IAddTextViewModelDelegate> _weakDelegate;

        /// <summary>
        /// Returns null if no delegate was ever set or if the target has been collected, so callers
        /// must null-check it.
        /// </summary>
        public IAddTextViewModelDelegate Delegate
        {
            get
            {
                IAddTextViewModelDelegate returnValue = null;
                _weakDelegate?.TryGetTarget(out returnValue);
                return returnValue;
            }
            set
            {
                _weakDelegate = new WeakReference<IAddTextViewModelDelegate>(value);
            }
        }

        /// <summary>
        /// Five rows of six swatches each, indexed as Colors[row][column]. Only the text colour
        /// varies from swatch to swatch. Background and border are White for every swatch except
        /// the second one in the first row. That swatch pairs White text with a Clouds background
        /// and border, so the swatch stays visible. Field initializers run before the constructor
        /// body, so this grid is filled by the time the constructor reads Colors[0][0].
        /// </summary>
        public List<List<AddTextItemViewModel>> Colors = new List<List<AddTextItemViewModel>>
        {
            new List<AddTextItemViewModel>
            {
                new AddTextItemViewModel(FlatColor.Black, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.White, FlatColor.Clouds, FlatColor.Clouds),
                new AddTextItemViewModel(FlatColor.GreenSea, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Alizarin, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.BelizeHole, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.SunFlower, FlatColor.White, FlatColor.White)
            },

            new List<AddTextItemViewModel>
            {
                new AddTextItemViewModel(FlatColor.Nephritis, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Orange, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Pomegranate, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Pumpkin, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Wisteria, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.MidnightBlue, FlatColor.White, FlatColor.White)
            },

            new List<AddTextItemViewModel>
            {
                new AddTextItemViewModel(FlatColor.Asbestos, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Concrete, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Turquoise, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Emerald, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.PeterRiver, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Amethyst, FlatColor.White, FlatColor.White)
            },

            new List<AddTextItemViewModel>
            {
                new AddTextItemViewModel(FlatColor.Clouds, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.Beekeeper, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.SpicedNectarine, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.FadedPOster, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.GreenDarnerTail, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.ShyMoment, FlatColor.White, FlatColor.White)
            },

            new List<AddTextItemViewModel>
            {
                new AddTextItemViewModel(FlatColor.Silver, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.WetAsphalt, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.DraculaOrchid, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.OuterSpace, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.BlackPearl, FlatColor.White, FlatColor.White),
                new AddTextItemViewModel(FlatColor.RaisinBlack, FlatColor.White, FlatColor.White)
            }
        };

        /// <summary>
        /// On a new instance SelectedItem still has its default null value, so the first swatch
        /// (Black text on White) becomes the default selection.
        /// </summary>
        public AddTextViewModel()
        {
            if (SelectedItem == null)
            {
                SelectedItem = Colors[0][0];
            }
        }

        public int CardId { get; set; }

        /// <summary>
        /// The Fody weaver turns these auto-properties into change-notifying properties.
        /// SelectedColor is set independently; nothing in this class derives it from SelectedItem.
        /// </summary>
        [Reactive] public Color SelectedColor { get; set; }
        [Reactive] public string Text { get; set; }
        [Reactive] public AddTextItemViewModel SelectedItem { get; set; }
    }
}
