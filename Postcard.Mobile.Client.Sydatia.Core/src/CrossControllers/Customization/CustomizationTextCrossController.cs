/*
 * Adds, edits and removes a single text caption on the card photo, inside an editor view supplied
 * by a weakly held delegate. ConfigurePhotoEditorView must run first. It fetches the editor view,
 * loads a scaled thumbnail of the card image and pushes a crop/rotate transform. It then either
 * restores an existing caption or sends the user to the add-text step. DrawText creates the
 * caption transform on first use or updates its text and colour, and DeleteTransform removes it.
 * The TextTransform and ViewModel setters keep the view model's editing text and colour in step
 * with the current caption, and save passes that caption to the delegate.
 */
using System;
using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization
{
    public class CustomizationTextCrossController : BaseCrossController<CustomizationTextViewModel>, ICustomizationTextViewModelDelegate, IDrawTransformDelegate
    {
        #region Properties

        /// <summary>
        /// At most one caption exists at a time. Null means no caption has been added yet or the
        /// last one was deleted.
        /// </summary>
        private DrawTextTransform _textTransform;
        private WeakReference<ICustomizationTextCrossControllerDelegate> _weakDelegate;

        private IDispatcherHelper DispatcherHelper { get; }

        private CustomizationLocalizedModel LocalizedModel { get; }

        public CustomizationImagesDataSource DataSource { get; set; }

        /// <summary>
        /// Every assignment, including null, copies the caption's text and colour into the view
        /// model. Null resets them to an empty string and black.
        /// </summary>
        public DrawTextTransform TextTransform 
        {
            get => _textTransform;
            set
            {
                _textTransform = value;
                if (this.ViewModel is null == false)
                {
                    this.ViewModel.CurrentEditingText = value?.Text ?? string.Empty;
                    this.ViewModel.CurrentEditingColor = value?.Color ?? System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// The delegate link moves here as in the filter controller. In addition, a newly attached
        /// view model is seeded from the current caption so it shows the right text and colour.
        /// Assigning null clears only the old link.
        /// </summary>
        public override CustomizationTextViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (base.ViewModel == value)
                {
                    if (value is not null)
                    {
                        value.Delegate = this;
                    }
                    return;
                }
                if (base.ViewModel is not null)
                {
                    base.ViewModel.Delegate = null;
                }

                if (value is null)
                {
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
                if (this.ViewModel is null == false)
                {
                    this.ViewModel.CurrentEditingText = this.TextTransform?.Text ?? string.Empty;
                    this.ViewModel.CurrentEditingColor = this.TextTransform?.Color ?? Color.Black;
                }
            }
        }

        public IPhotoEditorView PhotoEditorView { get; private set; }

        #endregion

        #region Constructor
        public CustomizationTextCrossController(IDispatcherHelper dispatcherHelper, CustomizationLocalizedModel localizedModel)
        {
            DispatcherHelper = dispatcherHelper;
            this.LocalizedModel = localizedModel;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// On the first call, PhotoEditorView must already be set by ConfigurePhotoEditorView,
        /// because the new transform is pushed onto it. The new transform gets this controller as
        /// its delegate, so touches on it reach DidDrawerGetTouch.
        /// </summary>
        public void DrawText(string text, Color color)
        {
            if (this.TextTransform ==null)
            {
                this.TextTransform = new DrawTextTransform(text, color, 0f, 0.1f, default(PointF))
                                     {
                                         Delegate = this,
                                         FontSize = 0.2f
                                     };

                PhotoEditorView.PushTransform(this.TextTransform, true);
            }
            else
            {
                // Only changed values are written back to the existing transform.
                if (!Equals(text, this.TextTransform.Text))
                {
                    this.TextTransform.Text = text;
                }
                if (!this.TextTransform.Color.Equals(color))
                {
                    this.TextTransform.Color = color;
                }
            }
            // Once a caption exists the add button is hidden; DeleteTransform shows it again.
            this.ViewModel.IsAddTextButtonHidden = true;
            this.ViewModel.CurrentEditingText = text;
            this.ViewModel.CurrentEditingColor = color;
        }

        /// <summary>
        /// Runs only once: later calls return straight away once PhotoEditorView is set. A call
        /// made before a delegate is attached does nothing, so it can be repeated later.
        /// </summary>
        public void ConfigurePhotoEditorView(int scale)
        {
            if (this.PhotoEditorView is not null)
            {
                return;
            }

            if (this.Delegate is null)
            {
                return;
            }

            this.Delegate.GetPhotoEditor();

            PhotoEditorView = this.Delegate.GetPhotoEditorView();
            Size scaledSizeView = this.Delegate.GetPhotoEditorViewSize();

            // The thumbnail is made at the size the delegate reports for the editor view. The text
            // transform type is passed and no extra transform is applied.
            IBitmap scaledImage = this.DataSource.CreateThumbnail(scaledSizeView, typeof(DrawTextTransform), null);
            IImageSource imageSource = this.Delegate.GetImageSource(scaledImage);
            PhotoEditorView.ImageSource = imageSource;

            // Pushed before any caption, so a caption is always added after it.
            PhotoEditorView.PushTransform(new CropRotateTransform(), false);

            if (this.TextTransform is not null)
            {
                // A caption kept from earlier is put back on the new view and its delegate is
                // reattached, and the screen is labelled as a change-text screen.
                this.PhotoEditorView.PushTransform(this.TextTransform, true);
                this.TextTransform.Delegate = this;
                this.ViewModel.Title = LocalizedModel.ChangeText;
                this.ViewModel.AddTextButtonText = LocalizedModel.ChangeText;
            }
            else
            {
                this.ViewModel.Title = LocalizedModel.AddText;
                this.ViewModel.AddTextButtonText = LocalizedModel.AddText;
                // With no caption yet, the user goes straight to entering text.
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.GoToAddText());
            }
        }
        #endregion

        #region IDrawTransformDelegate implementation
        /// <summary>
        /// The cast holds for the transforms wired up here, since only DrawTextTransform instances
        /// get this controller as their delegate in this class.
        /// </summary>
        public void DidDrawerGetTouch(DrawTransform drawTransform)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(()=>Delegate.DidDrawerGetTouch((DrawTextTransform)drawTransform));
        }
        #endregion

        #region ICustomizationTextViewModelDelegate implementation

        public void OnDeleteDrawTransformClick(DrawTextTransform drawTransform)
        {
            DeleteTransform(drawTransform);
        }

        /// <summary>
        /// Clearing TextTransform also resets the view model's editing text and colour. The next
        /// DrawText call then creates a fresh transform.
        /// </summary>
        private void DeleteTransform(DrawTextTransform drawTransform)
        {
            this.PhotoEditorView.RemoveTransform(drawTransform);
            this.TextTransform = null;
            this.ViewModel.IsAddTextButtonHidden = false;
        }

        /// <summary>
        /// Passes null if the caption was deleted.
        /// </summary>
        public void OnSaveClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => this.Delegate.SaveClick(this.TextTransform));
        }

        public void OnCloseClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => this.Delegate.CloseClick());
        }

        public ICustomizationTextCrossControllerDelegate Delegate
        {
            get
            {
                ICustomizationTextCrossControllerDelegate h = null;
                this._weakDelegate?.TryGetTarget(out h);
                return h;
            }
            set => this._weakDelegate = new WeakReference<ICustomizationTextCrossControllerDelegate>(value);
        }

        #endregion
    }
}
