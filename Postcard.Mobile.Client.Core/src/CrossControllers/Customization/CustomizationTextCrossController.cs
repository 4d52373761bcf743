/*
 * Manages the single text overlay that a user can place on the postcard image inside a photo
 * editor view. ConfigurePhotoEditorView must run first. It gets the view from the delegate once,
 * sets a thumbnail as its image source, and then either pushes an existing text transform again or
 * asks the delegate to open add-text. DrawText then creates the transform or edits its text and
 * color, and DeleteTransform removes it. The TextTransform setter and the ViewModel setter both
 * copy the current text and color into the view model, using empty text and black when no
 * transform exists.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Postcard.Mobile.Client.Core.Delegate.Customization;
using Postcard.Mobile.Client.Core.DataSource.Customization;
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.Customization;
using System;
using System.Drawing;
namespace Postcard.Mobile.Client.Core.CrossControllers.Customization
{
    /// <summary>
    /// Cross controller of the text customization (common part of the ViewModel of PhotoEditorView).
    /// </summary>
    public class CustomizationTextCrossController : BaseCrossController<CustomizationTextViewModel>, ICustomizationTextViewModelDelegate, IDrawTransformDelegate
    {
        private DrawTextTransform? _textTransform;
        private WeakReference<ICustomizationTextCrossControllerDelegate> _weakDelegate;
        public CustomizationTextCrossController(
            IDispatcherHelper dispatcherHelper,
            CustomizationLocalizedModel localizedModel)
        {            
            DispatcherHelper = dispatcherHelper;
            LocalizedModel = localizedModel;
        }
        private IDispatcherHelper DispatcherHelper { get; }
        private CustomizationLocalizedModel LocalizedModel { get; }
        public CustomizationImagesDataSource DataSource { get; set; } = default!;
        public IPhotoEditorView? PhotoEditorView { get; private set; }
        /// <summary>
        /// Every assignment refreshes CurrentEditingText and CurrentEditingColor when a view model
        /// is attached. This includes the null that DeleteTransform assigns.
        /// </summary>
        public DrawTextTransform? TextTransform
        {
            get => _textTransform;
            set
            {
                _textTransform = value;
                if (!(ViewModel is null))
                {
                    ViewModel.CurrentEditingText = value?.Text ?? string.Empty;
                    ViewModel.CurrentEditingColor = value?.Color ?? Color.Black;
                }
            }
        }
        public ICustomizationTextCrossControllerDelegate? Delegate
        {
            get
            {
                ICustomizationTextCrossControllerDelegate? d = null;
                _weakDelegate?.TryGetTarget(out d);
                return d;
            }
            set
            {
                _weakDelegate = new WeakReference<ICustomizationTextCrossControllerDelegate>(value);
            }
        }
        /// <summary>
        /// Detaches the old view model, attaches the new one, then copies the text and color of
        /// TextTransform into it. A view model set after the transform therefore still shows that
        /// text. The same instance or null returns early.
        /// </summary>
        public override CustomizationTextViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (base.ViewModel == value)
                    return;
                if (!(base.ViewModel is null))
                    base.ViewModel.Delegate = null;
                if (value is null)
                    return;
                base.ViewModel = value;
                base.ViewModel.Delegate = this;
                if (!(ViewModel is null))
                {
                    ViewModel.CurrentEditingText = TextTransform?.Text ?? string.Empty;
                    ViewModel.CurrentEditingColor = TextTransform?.Color ?? Color.Black;
                }
            }
        }
        /// <summary>
        /// Needs PhotoEditorView from ConfigurePhotoEditorView. The first call creates the
        /// transform, makes this class its delegate and pushes it onto the view. Later calls write
        /// only the attributes that differ. The add button is hidden in both cases.
        /// </summary>
        public void DrawText(string text, Color color)
        {
            if (TextTransform is null) // create one
            {
                var transform = new DrawTextTransform(text, color, 0f, 0.1f, default(PointF)) { Delegate = this };
                transform.FontSize = 0.2f; // custom value to adjust default small font size
                TextTransform = transform;
                PhotoEditorView!.PushTransform(TextTransform, true);
            }
            else // if already one, set the new attribute.
            {
                if (!Equals(text, TextTransform.Text))
                    TextTransform.Text = text;
                if (!Equals(color, TextTransform.Color))
                    TextTransform.Color = color;
            }
            ViewModel.IsAddTextButtonHidden = true;
            ViewModel.CurrentEditingText = text;
            ViewModel.CurrentEditingColor = color;
        }
        /// <summary>
        /// Sets up only once: it returns when the view already exists. With no delegate it returns
        /// without setting PhotoEditorView, so a later call can still do the setup.
        /// </summary>
        public void ConfigurePhotoEditorView(int scale)
        {
            if (!(PhotoEditorView is null))
                return; // We don't need to re-init view
            if (Delegate is null)
                return;
            // trigger the view creation
            Delegate.GetPhotoEditor();
            // Queried after GetPhotoEditor, which the comment above says triggers the view
            // creation.
            PhotoEditorView = Delegate.GetPhotoEditorView();
            Size viewSize = Delegate.GetPhotoEditorViewSize();

            // setup data in the photo editor view
            IBitmap? thumbnail = DataSource.CreateThumbnail(viewSize, typeof(DrawTextTransform), null);
            IImageSource imageSource = Delegate.GetImageSource(thumbnail);
            PhotoEditorView.ImageSource = imageSource;

            // This trick highlight last modifications 
            PhotoEditorView.PushTransform(new CropRotateTransform(), false);
            // With no text yet, the screen is titled for adding and add-text is opened through the
            // dispatcher. Otherwise the kept transform is pushed onto this view and this class
            // becomes its delegate again, so its touches reach DidDrawerGetTouch.
            if (TextTransform is null)
            {
                ViewModel.Title = LocalizedModel.AddText;
                ViewModel.AddTextButtonText = LocalizedModel.AddText;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Delegate!.GoToAddText();
                });
            }
            else
            {
                PhotoEditorView.PushTransform(TextTransform, true);
                TextTransform.Delegate = this;
                ViewModel.Title = LocalizedModel.ChangeText;
                ViewModel.AddTextButtonText = LocalizedModel.ChangeText;
            }
        }
        #region Draw capability from PhotoEditorView (callback from PhotoEditorView)
        /// <summary>
        /// The cast holds because this class only makes itself the delegate of DrawTextTransform
        /// instances, in DrawText and ConfigurePhotoEditorView.
        /// </summary>
        public void DidDrawerGetTouch(DrawTransform drawTransform)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate!.DidDrawerGetTouch((DrawTextTransform)drawTransform);
            });
        }
        public void OnDeleteDrawTransformClick(DrawTextTransform drawTransform)
        {
            DeleteTransform(drawTransform);
        }
        /// <summary>
        /// Clearing TextTransform resets the editing fields to empty text and black through its
        /// setter. Showing the add button again lets DrawText create a new transform.
        /// </summary>
        private void DeleteTransform(DrawTextTransform drawTransform)
        {
            PhotoEditorView!.RemoveTransform(drawTransform);
            TextTransform = null;
            ViewModel.IsAddTextButtonHidden = false;
        }
        public void OnSaveClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // TextTransform is null here after a delete or before any text was drawn.
                Delegate!.SaveClick(TextTransform!);
            });
        }
        public void OnCloseClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate!.CloseClick();
            });
        }
        #endregion
    }
}
