/*
 * Backs the text step of the editor. It holds bindable state for the text being edited, the
 * add-text button and the title, and keeps an AddTextViewModel for the color palette. Delete, save
 * and close actions become calls on a weakly held delegate. The parameterless constructor creates
 * its own palette view model, and the other constructor accepts one so it can be shared with other
 * view models.
 */
using System;
using System.Drawing;
using System.Reactive;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
{
    public class CustomizationTextViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {

        public CustomizationTextViewModel() : this(new AddTextViewModel())
        {
        }

        public CustomizationTextViewModel(AddTextViewModel textColorViewModel)
        {
            AddTextViewModel = textColorViewModel;
        }

        public int CardId { get; set; }

        #region Binders

        [Reactive]
        public bool IsAddTextButtonHidden { get; set; }

        [Reactive]
        public string AddTextButtonText { get; set; }

        [Reactive]
        public string Title { get; set; }

        [Reactive]
        public string CurrentEditingText { get; set; }

        [Reactive]
        public Color CurrentEditingColor { get; set; }

        #endregion

        public AddTextViewModel AddTextViewModel;

        #region Commands

        /// <summary>
        /// Takes the DrawTextTransform to remove and hands it to the delegate. As with the other
        /// commands, each read creates a new command instance.
        /// </summary>
        public ReactiveCommand<DrawTextTransform, Unit> DeleteDrawTransformCommand => ReactiveCommand.Create<DrawTextTransform>(t =>
        {
            Delegate?.OnDeleteDrawTransformClick(t);
        });

        public ReactiveCommand<Unit, Unit> SaveCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnSaveClick();
        });

        public ReactiveCommand<Unit, Unit> CloseCommand => ReactiveCommand.Create(() =>
        {
            Delegate.OnCloseClick();
        });

        #endregion

        #region Delegate

        /// <summary>
        /// Weak reference, so this view model does not extend the delegate's lifetime.
        /// </summary>
        private WeakReference<ICustomizationTextViewModelDelegate> _weakDelegate;

        public ICustomizationTextViewModelDelegate Delegate
        {
            // Private getter: only the commands above read the delegate. It returns null when the
            // delegate is unset or has been collected.
            private get
            {
                ICustomizationTextViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<ICustomizationTextViewModelDelegate>(value);
        }

        #endregion
    }
}
