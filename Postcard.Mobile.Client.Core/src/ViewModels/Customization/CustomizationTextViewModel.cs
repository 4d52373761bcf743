/*
 * Backs the text-editing step. It owns an AddTextViewModel for colour choice and reactive state
 * for the text being edited. It exposes commands that forward delete, save and close actions to a
 * weakly held delegate.
 */
using System;
using Postcard.Mobile.Client.Core.Delegate.Customization;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;
using System.Drawing;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using System.Reactive;
using Postcard.Mobile.Client.Core.ViewModels.Cards;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public class CustomizationTextViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {
        /// <summary>
        /// A public field, so assigning a new AddTextViewModel raises no change notification.
        /// </summary>
        public AddTextViewModel AddTextViewModel;

        private WeakReference<ICustomizationTextViewModelDelegate> _weakDelegate;

        /// <summary>
        /// Builds a fresh AddTextViewModel, whose first swatch is preselected.
        /// </summary>
        public CustomizationTextViewModel()
            : this(new AddTextViewModel())
        {

        }

        public CustomizationTextViewModel(AddTextViewModel textColorViewModel)
        {
            AddTextViewModel = textColorViewModel;
        }

        public int CardId { get; set; }

        [Reactive] public bool IsAddTextButtonHidden { get; set; }
        [Reactive] public string AddTextButtonText { get; set; }
        [Reactive] public string Title { get; set; }
        [Reactive] public string CurrentEditingText { get; set; }
        [Reactive] public Color CurrentEditingColor { get; set; }

        /// <summary>
        /// Passes the DrawTextTransform given at execution to the delegate. The action is skipped
        /// if the delegate has been collected. A new command is created on every read.
        /// </summary>
        public ReactiveCommand<DrawTextTransform, Unit> DeleteDrawTransformCommand
             => ReactiveCommand.Create((DrawTextTransform t) => Delegate?.OnDeleteDrawTransformClick(t), null);
        public ReactiveCommand<Unit, Unit> SaveCommand
             => ReactiveCommand.Create(() => Delegate?.OnSaveClick(), null);
        public ReactiveCommand<Unit, Unit> CloseCommand
             => ReactiveCommand.Create(() => Delegate.OnCloseClick(), null);

        /// <summary>
        /// The setter wraps the value in a weak reference. The private getter yields null when no
        /// target is held.
        /// </summary>
        public ICustomizationTextViewModelDelegate Delegate
        {
            private get
            {
                ICustomizationTextViewModelDelegate returnValue = null;
                _weakDelegate?.TryGetTarget(out returnValue);
                return returnValue;
            }
            set
            {
                _weakDelegate = new WeakReference<ICustomizationTextViewModelDelegate>(value);
            }
        }
    }
}
