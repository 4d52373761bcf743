/*
 * Hosts the postcard editor: a step pager under a card that flips between a photo-editor recto and
 * a message-and-recipients verso. OnCreate builds the views, hands the root photo editor view to
 * the controller and awaits card initialization, showing a loading dialog while it runs. The
 * activity answers the controller's delegate calls with dialogs, navigation and video playback. It
 * launches filter, overlay, text and sticker activities with serialized transforms and feeds their
 * results back into view model commands. ReactiveUI bindings, set up in InitView while the
 * activity is active, keep the views in step with the view model. The cancellation token source
 * and the photo editor plugins are released in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.ViewPager.Widget;
using AsyncAwaitBestPractices;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Sticker;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker.Message;
using Postcard.Mobile.Client.Sydatia.Android.App.Utils;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;
using Postcard.Mobile.Client.Sydatia.Core;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.Content.Res;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.App;
using ReactiveUI;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.Localize.Abstractions;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using Fragment = AndroidX.Fragment.App.Fragment;
using AutoMapper;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Data.Entities.Owned;
using ReactiveMarbles.ObservableEvents;
using Page = Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Page;
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    [global::Android.App.Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class PostcardActivity
        : 
            ToolbarActivity<ParametersModel, PostcardViewModel, PostcardLocalizedModel, PostcardCrossController>,
            IPostcardCrossControllerDelegate,
            IAlertPostcardDialogFragmentDelegate,
            IPlaceholderPluginDelegate<View>,
            IActionPlaceHolderPluginDelegate<object>,
            IMenuBottomSheetDialogFragmentDelegate
    {

        /// <summary>
        /// Ids for the change-or-delete video sheet; the values are the menu item ids and are cast
        /// back in OnMenuBottomSheetDialogItemClick.
        /// </summary>
        private enum DeleteOrChangeVideoMenuItem
        {
            Change = 1,
            Delete = 2,
            Cancel = 3
        }

        /// <summary>
        /// The serializer is created on first use and then shared by every transform serialization
        /// and deserialization in this activity.
        /// </summary>
        private readonly Lazy<JsonTransformSerializer> _transformSerializer =
            new(() => new JsonTransformSerializer());

        private RecursivePlugin _actionButtonPlugin;
        /// <summary>
        /// Resolved from the service locator on every read; it is not cached.
        /// </summary>
        private IMapper _mapper => ServiceLocator.Current.GetService<IMapper>();
        private IApplicationNavigationService _applicationNavigationService;
        private View _currentPhotoEditorBorderView;
        private NewLoadingDialogFragment _loadingDialogFragment;
        private RecursivePlugin _placeHolderPlugin;

        private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;
        /// <summary>
        /// Resolved once on first use and kept in _applicationNavigationService.
        /// </summary>
        protected IApplicationNavigationService ApplicationNavigationService => _applicationNavigationService ??= ServiceLocator.Current.GetService<IApplicationNavigationService>();
        private MenuBottomSheetDialogFragment _menu;

        /// <summary>
        /// Passed to card initialization and checked after card removal. OnDestroy cancels it, and
        /// canceling the loading dialog cancels it and replaces it, so later work gets a fresh
        /// token.
        /// </summary>
        public CancellationTokenSource ActivityStoppedCancellationTokenSource = new();

        
        /// <summary>
        /// Set in OnStop and read and cleared in OnStart, so the transform reordering in OnStart
        /// runs only when the activity returns from the stopped state.
        /// </summary>
        private bool stopped;

        public PostcardPhotoViewModel PhotoViewModel { get; set; }

        public PostcardVideoViewModel VideoViewModel { get; set; }

        private MessagePicker _messagePicker;

        private ContactPicker _contactPicker;

        /// <summary>
        /// Builds the square action button shown on nested photo editor views. Its side is a fifth
        /// of the editor's measured height; for example, a 600 px tall editor gets a 120 px button.
        /// An editor not yet measured (height 0) gets 36 dp instead.
        /// </summary>
        public object GetActionPlaceHolder(PluginContext<IPhotoEditorView, IPlugin> context)
            {
                var photoEditorView = context.PhotoEditorView as PhotoEditorView;
                var size = (int)ViewUtils.DpToPx(this, 36);//default size
                var height = photoEditorView.MeasuredHeight;
                if(height > 0)
                    size = height / 5;//Calcul a size with photoEditorView size


                var container = new FrameLayout(this);
                var containerLayoutParams = new RelativeLayout.LayoutParams(size, size);
                containerLayoutParams.AddRule(LayoutRules.AlignParentBottom);
                containerLayoutParams.AddRule(LayoutRules.AlignParentStart);
                // SetMargins takes raw pixels, so these margins don't scale with screen density.
                containerLayoutParams.SetMargins(8, 8, 8, 8);
                container.LayoutParameters = containerLayoutParams;

                var btn = new ImageView(this);
                container.Background = AppCompatResources.GetDrawable(this, Resource.Drawable.round_corners_maroon_button);
                btn.SetImageResource(Resource.Drawable.round_filter);
                var btnLayoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                btnLayoutParams.SetMargins(16, 16, 16, 16);
                btn.LayoutParameters = btnLayoutParams;
                btn.SetScaleType(ImageView.ScaleType.CenterInside);

                // The image is disabled, so touches pass to the container and the plugin's own
                // click handling.
                btn.Enabled = false;


                container.AddView(btn);

                return container;
            }

        /// <summary>
        /// Handles the first button of the alert dialogs by their tag.
        /// </summary>
        public void ClickActionOneButton(IAlertPostcardDialogFragment sender, string id = null)
        {
            // The return value is ignored; an id that doesn't parse leaves tag at the enum's
            // default value, which then goes through the switch like any other tag.
            Enum.TryParse(id, out AlertPostcardDialogTags tag);
            switch (tag)
            {
                case AlertPostcardDialogTags.BackPressed:
                    base.OnBackPressed();
                    break;
                case AlertPostcardDialogTags.ProposeToAddVideo:
                    ViewModel.WantAddVideoCommand.Execute().Subscribe();
                    break;
                case AlertPostcardDialogTags.RedirectToSettings:
                    // Opens this app's system settings page so the user can grant a refused
                    // permission.
                    StartActivity(new Intent(global::Android.Provider.Settings.ActionApplicationDetailsSettings, global::Android.Net.Uri.Parse($"package:{Application.Context.PackageName}")));
                    break;
                case AlertPostcardDialogTags.NoImageSource:
                    break;
            }
        }

        /// <summary>
        /// For the save-card alert, this discards the card when it isn't being edited and then
        /// leaves the screen. Other tags do nothing.
        /// </summary>
        public async void ClickActionTwoButton(IAlertPostcardDialogFragment sender, string id = null)
        {
            Enum.TryParse(id, out AlertPostcardDialogTags tag);
            if (tag == AlertPostcardDialogTags.BackPressed)
            {
                try
                {
                    var cancellationToken = ActivityStoppedCancellationTokenSource.Token;
                    // Detaches the editor view from the controller before the card is removed.
                    Controller.PhotoEditorView = null;
                    
                    // A card that is being edited is kept; only a new card is removed.
                    if (!ViewModel.IsEditing)
                        await Controller.RemoveCardAsync();
                    // A cancel during removal, for example from OnDestroy, makes this throw.
                    cancellationToken.ThrowIfCancellationRequested();
                }
                catch
                {
                    return;
                }
                finally
                {
                    // finally still runs after the catch's return, so back navigation happens
                    // whether removal succeeds, fails or is canceled. It is posted to the UI
                    // thread because the await may resume elsewhere.
                    RunOnUiThread(() => base.OnBackPressed());
                }
            }
        }

        /// <summary>
        /// Inflates the placeholder layout without a parent and sizes it to fill its parent.
        /// </summary>
        public View GetPlaceHolder(PluginContext<IPhotoEditorView, IPlugin> context)
        {
            var holder = LayoutInflater.From(this).Inflate(Resource.Layout.action_picker_holder, null, false);
            holder.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            return holder;
        }

        /// <summary>
        /// Plugins are applied only to nested editor views, never to the root _photoEditorView
        /// itself.
        /// </summary>
        public bool CanApplyPlugin(PluginContext<IPhotoEditorView, IPlugin> plugin)
        {
            return plugin.PhotoEditorView != _photoEditorView;
        }

        public void MessageClick()
        {
            MessagePicker.Pick(ViewModel.Message);
        }

        public void RecipientsClick()
        {
            // ViewModel.CardId must have a value here; Value throws on a null nullable.
            ContactPicker.CardId = ViewModel.CardId.Value;

            ContactPicker.Pick(ViewModel.Recipients);
        }

        /// <summary>
        /// Closes this screen before opening the upload screen for the current card.
        /// </summary>
        public void OnCardValidate()
        {
            Finish();
            ApplicationNavigationService.OpenUpload(this, new UploadViewModel
            {
                CardIds = new List<int> { Controller.CardDataSource.CardId }
            }, ActivityFlags.SingleTop);
        }

        /// <summary>
        /// Displays the incomplete-card alert only while the activity is resumed.
        /// </summary>
        public void OnCardIncomplet(AlertViewModel alertViewModel)
        {
            ExecuteIfIsOnResume(() =>
            {
                AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, alertViewModel);
            });
        }
        
        public void OnPlayVideoAtPath(string path)
        {
            // The authority must match a FileProvider declared for the app, or GetUriForFile
            // throws.
            var packageName = ApplicationContext.PackageName + ".fileprovider";
            var file = new Java.IO.File(path);
            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(AndroidX.Core.Content.FileProvider.GetUriForFile(this, packageName, file), "video/mp4");
            // Lets the chosen player read the content URI without storage permission.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);

           StartActivity(Intent.CreateChooser(intent, LocalizeModel.PlayVideo));
             
        }
        
        public void OnBackWithAskAlertForSavingCard()
        {
            AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager,
                new AlertSaveCardViewModel(),
                AlertPostcardDialogTags.BackPressed);
        }

        public void OnProposeToAddVideo(AlertViewModel alertViewModel)
        {
            AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager,
                alertViewModel,
                AlertPostcardDialogTags.ProposeToAddVideo);
        }

        public void OnBack()
        {
            base.OnBackPressed();
        }

        /// <summary>
        /// Completes synchronously; the image is opened from a file URI as a mutable source.
        /// </summary>
        public Task<IImageSource?> GetImageSourceFromPathAsync(string imageFilePath, CancellationToken cancellationToken)
        {
            return Task.FromResult<IImageSource?>(new UriImageSource(global::Android.Net.Uri.FromFile(new Java.IO.File(imageFilePath)),
                        new ImageSourceOption { InMutable = true, InSampleSize = 2 }));
        }

        /// <summary>
        /// async void: the lifecycle call returns at the first await, and the rest runs when card
        /// initialization finishes.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);

            // A message picked in the message picker becomes the view model's message.
            MessagePicker.Picked += (sender, args) => { ViewModel.Message = args.Data; };

            ConfigureRecipientPicker();

            Controller.Delegate = this;

            // Rotation is added to the photo view's orientation modulo 360; for example, 270 plus
            // 180 gives 90.
            Controller.UpdatePhotoEditorViewDegrees = (photoEditorView, degrees) =>
            {
                var newDegre = (((PhotoEditorView)photoEditorView).PhotoView.Orientation + degrees) % 360;
                ((PhotoEditorView)photoEditorView).PhotoView.Orientation = newDegre;
            };

            InitView();
            // The controller needs the root editor view before the card is initialized.
            Controller.PhotoEditorView = _photoEditorView;
            int? cardId = ViewModel.CardId;
            int position = 0;
            // After recreation, the card id and step come from the saved state instead of the view
            // model.
            if (savedInstanceState != null)
            {
                cardId = savedInstanceState.GetInt("cardid");
                // -1 is the sentinel OnSaveInstanceState writes for no card.
                cardId = cardId != -1 ? cardId : null;
                position = savedInstanceState.GetInt("currentStep");
            }
            // IsLoading drives the loading dialog subscription set up in InitView.
            ViewModel.IsLoading = true;
            await Controller.InitializeCardAsync(cardId, ActivityStoppedCancellationTokenSource.Token);
            Console.WriteLine("************* Activity -> OnCreate -> Card Initialized");
            ViewModel.IsLoading = false;
            // The saved step is restored only after the card is initialized, so it points into the
            // loaded steps.
            if(savedInstanceState != null)
                ViewModel.SetCurrentPosition(position);
        }

        /// <summary>
        /// After a stop, the first text and first image transforms are each removed and pushed
        /// again, and the editing transform is restored because pushing may change it.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            if (stopped)
            {
                // Captured before any removal so it can be put back after each push.
                var editingTransform = Controller.PhotoEditorView.EditingTransform;
                var textBitmapTransform = Controller.PhotoEditorView.Transforms.OfType<DrawTextTransform>().FirstOrDefault();
                var imageBitmapTransform = Controller.PhotoEditorView.Transforms.OfType<DrawImageTransform>().FirstOrDefault();

                if (textBitmapTransform != null)
                {
                    Controller.PhotoEditorView.RemoveTransform(textBitmapTransform);
                    Controller.PhotoEditorView.PushTransform(textBitmapTransform, false);
                    Controller.PhotoEditorView.EditingTransform = editingTransform;
                }

                if (imageBitmapTransform != null)
                {
                    Controller.PhotoEditorView.RemoveTransform(imageBitmapTransform);
                    Controller.PhotoEditorView.PushTransform(imageBitmapTransform, false);
                    Controller.PhotoEditorView.EditingTransform = editingTransform;
                }

                stopped = false;
            }
        }

        /// <summary>
        /// Marks the stop so the next OnStart runs its transform reordering.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            stopped = true;
        }

        /// <summary>
        /// Cancels pending work, detaches the editor from the controller and removes both plugins
        /// that InitView added.
        /// </summary>
        protected override void OnDestroy()
        {
            ActivityStoppedCancellationTokenSource.Cancel();
            Controller.PhotoEditorView = default;
            _photoEditorView.RemovePlugin(_actionButtonPlugin);
            _photoEditorView.RemovePlugin(_placeHolderPlugin);
            base.OnDestroy();
        }

        /// <summary>
        /// Each pager fragment gets the first child view model of its matching type; it gets null
        /// if the view model has none.
        /// </summary>
        public override void OnAttachFragment(AndroidX.Fragment.App.Fragment fragment)
        {
            base.OnAttachFragment(fragment);

            switch (fragment)
            {
                case PostcardVideoFragment postcardVideoFragment:
                    postcardVideoFragment.ViewModel = ViewModel.Children.OfType<PostcardVideoViewModel>().FirstOrDefault();
                    break;
                case PostcardLayoutFragment postcardLayoutFragment:
                    postcardLayoutFragment.ViewModel = ViewModel.Children.OfType<PostcardLayoutViewModel>().FirstOrDefault();
                    break;
                case PostcardPhotoFragment postcardPhotoFragment:
                    postcardPhotoFragment.ViewModel = ViewModel.Children.OfType<PostcardPhotoViewModel>().FirstOrDefault();
                    break;
                case PostcardCustomizationCardFragment postcardCustomizationCardFragment:
                    postcardCustomizationCardFragment.ViewModel = ViewModel.Children.OfType<PostcardCustomizationCardViewModel>().FirstOrDefault();
                    break;
                case PostcardVersoFragment postcardVersoFragment:
                    postcardVersoFragment.ViewModel = ViewModel.Children.OfType<PostcardVersoViewModel>().FirstOrDefault();
                    break;
                case PostcardResendFragment postcardResendFragment:
                    postcardResendFragment.ViewModel = ViewModel.Children.OfType<PostcardResendViewModel>().FirstOrDefault();
                    break;
            }
        }

        /// <summary>
        /// Only logs on explicit disposal; the base class does the disposal itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing == true)
            {
                global::Android.Util.Log.Debug("PostcardActivity", "Dispose");
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Filter (345), overlay (123) and sticker (910) results are handled at once. Picker and
        /// text (678) results wait until the card is initialized.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Console.WriteLine("************* Activity -> OnActivityResult -> Start");

            // Filter result: the first deserialized transform, if it is an ImageFilterTransform,
            // is applied to the current photo child's editor view. No extra or a different
            // transform type passes null.
            if (requestCode == 345 && resultCode == Result.Ok)
            {
                var serializedTransform = data.GetStringExtra("filter");
                ImageFilterTransform filterTransform = null;
                if (serializedTransform != null)
                {
                    filterTransform = TransformSerializer.Deserialize(serializedTransform)?.FirstOrDefault() as ImageFilterTransform;
                }
                // This cast assumes the current child is the photo step; any other child makes it
                // null.
                var photoEditorView = (ViewModel.CurrentChild as PostcardPhotoViewModel).CurrentPhotoEditorView;
                ViewModel.FilterCommand.Execute(new Tuple<IPhotoEditorView, ImageFilterTransform>(photoEditorView, filterTransform))
                    .Subscribe();
                return;
            }
            else if (requestCode == 123 && resultCode == Result.Ok)
            {
                // Overlay result goes straight to the controller, null when absent or of another
                // type.
                var serializedTransform = data.GetStringExtra("overlay");
                ImageOverlayTransform overlayTransform = null;
                if (serializedTransform != null)
                {
                    overlayTransform = TransformSerializer.Deserialize(serializedTransform)?.FirstOrDefault() as ImageOverlayTransform;
                }
                Controller.OnApplyOverlay(overlayTransform);
                return;
            }
            else if (requestCode == 910 && resultCode == Result.Ok)
            {
                // Sticker result; this branch has no return, so execution also reaches the
                // deferred handling below.
                var serializedTransform = data.GetStringExtra("sticker");
                DrawImageTransform stickerTransform = null;
                if (serializedTransform != null)
                {
                    stickerTransform = TransformSerializer.Deserialize(serializedTransform)?.FirstOrDefault() as DrawImageTransform;
                }
                ViewModel.StickersCommand.Execute(stickerTransform).Subscribe();
            }


            // The SerialDisposable lets the callback end its own activation subscription after the
            // first card-initialized signal, so each result is handled at most once.
            var activation = new SerialDisposable();
            activation.Disposable = this.WhenActivated(disposable =>
            {
#pragma warning disable CS0618 // Type or member is obsolete
                // FirstAsync takes only the first value, whether the card was already initialized
                // or becomes so later.
                this.WhenAnyObservable(a => a.Controller.CardInitialized)
#pragma warning restore CS0618 // Type or member is obsolete
                    .FirstAsync()
                    .Subscribe((_) =>
                    {
                        activation.Dispose();
                        // Each picker returns true when it consumed the result; the message
                        // picker's result also carries the chosen font settings.
                        if (MessagePicker.OnActivityResult(requestCode, resultCode, data))
                        {
                            ViewModel.FontSettings = MessagePickerActivity.GetFontSettings(data);
                            return;
                        }

                        if (ContactPicker.OnActivityResult(requestCode, resultCode, data))
                            return;

                        // Text result is handled only once the card exists; null is passed when
                        // the extra is missing or holds another transform type.
                        if (requestCode == 678 && resultCode == Result.Ok)
                        {
                            var serializedTransform = data.GetStringExtra("text");
                            DrawTextTransform textTransform = null;
                            if (serializedTransform != null)
                            {
                                textTransform = TransformSerializer.Deserialize(serializedTransform)?.FirstOrDefault() as DrawTextTransform;
                            }

                            ViewModel.TextCommand.Execute(textTransform).Subscribe();
                        }
                    })
                    .DisposeWith(disposable);
            });
        }


        /// <summary>
        /// Shows a settings redirect alert when a camera or media permission stays refused.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Nothing to do on an empty result, or when the first permission was granted.
            if (!grantResults.Any() || grantResults[0] == Permission.Granted || !permissions.Any())
                return;

            // Permission is checked again, not taken from grantResults, so a camera permission
            // granted some other way shows no alert.
            if (permissions.Contains(global::Android.Manifest.Permission.Camera)
                && ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.Camera) != Permission.Granted)
            {
                AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertAccessCameraRefusedViewModel(), fragmentDialogTag: AlertPostcardDialogTags.RedirectToSettings);
            }

            // Any media or storage permission in the request triggers the access check below,
            // whatever its position in the array.
            if (permissions.Contains(global::Android.Manifest.Permission.ReadMediaVisualUserSelected) || 
                permissions.Contains(global::Android.Manifest.Permission.ReadMediaVideo) || 
                permissions.Contains(global::Android.Manifest.Permission.ReadMediaImages) ||
                permissions.Contains(global::Android.Manifest.Permission.ReadExternalStorage))
            {
                // On Android 14 and later, partial access to selected media counts as enough.
                if(Build.VERSION.SdkInt >= BuildVersionCodes.UpsideDownCake && ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadMediaVisualUserSelected) == Permission.Granted)
                    return;

                // On Android 13 and later, either images or video access is enough; older versions
                // need read external storage.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
                {
                    if(ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadMediaImages) == Permission.Granted
                       || ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadMediaVideo) == Permission.Granted)
                        return;
                }
                else if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted)
                    return;

                // Reached only when none of the checks for this version found a granted
                // permission.
                AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertAccessPhotoGalleryRefusedViewModel(), fragmentDialogTag: AlertPostcardDialogTags.RedirectToSettings);
            }
        }

        /// <summary>
        /// Creates the border view, loads the layout and looks up the views. It then binds the view
        /// model while the activity is active and installs the two photo editor plugins.
        /// </summary>
        private void InitView()
        {

            // The border view is created before the layout and is moved between editor views to
            // mark the selected photo.
            _currentPhotoEditorBorderView = new View(this);
            _currentPhotoEditorBorderView.SetBackgroundResource(Resource.Drawable.border_tag_background);
            _currentPhotoEditorBorderView.Enabled = false;

            SetContentView(Resource.Layout.postcard);

            _card = FindViewById<ViewFlipper>(Resource.Id.card);
            _postcardRecto = FindViewById<View>(Resource.Id.postcard_recto);
            _postcardVerso = FindViewById<View>(Resource.Id.postcard_verso);
            _postcardVersoVideo = FindViewById<View>(Resource.Id.postcard_verso_video);
            _photoEditorView = FindViewById<PhotoEditorView>(Resource.Id.recto);
            _qrcode = FindViewById<ImageView>(Resource.Id.qrcode);
            _addTextButton = FindViewById<ImageButton>(Resource.Id.add_text_btn);
            _addRecipientButton = FindViewById<ImageButton>(Resource.Id.add_recipient_btn);
            _text = FindViewById<TextView>(Resource.Id.message_view);
            _recipientsLabel = FindViewById<TextView>(Resource.Id.recipients_label);
            viewPager = FindViewById<ViewPager>(Resource.Id.view_pager);
            _group_next = FindViewById<Group>(Resource.Id.group_next);
            next = FindViewById<Button>(Resource.Id.go_next);
            _group_previous = FindViewById<Group>(Resource.Id.group_previous);
            previous = FindViewById<Button>(Resource.Id.go_previous);
            _title = FindViewById<TextView>(Resource.Id.title);
            // Swiping the pager sets the view model's current position.
            var onPageChangeListener = new OnPageChangeListener();
            onPageChangeListener.PageSelected += (sender, args) => ViewModel.SetCurrentPosition(args.Position);
            viewPager.OffscreenPageLimit = 0;
            viewPager.AddOnPageChangeListener(onPageChangeListener);
            // The adapter reads its steps from the view model and is also kept in Adapter.
            viewPager.Adapter = Adapter = new PostcardPagerAdapter(SupportFragmentManager, ViewModel);
         
            // Either may be null if the view model has no child of that type.
            PhotoViewModel = ViewModel.Children.OfType<PostcardPhotoViewModel>().FirstOrDefault();
            VideoViewModel = ViewModel.Children.OfType<PostcardVideoViewModel>().FirstOrDefault();

            // Every subscription here is disposed when the activity deactivates and created again
            // on reactivation.
            this.WhenActivated(disposeBag =>
            {
                // Moves the selection border to the editor view at the current photo index.
                this.WhenAnyValue(a => a.PhotoViewModel.CurrentIndex)
                    .SubscribeOn(RxApp.MainThreadScheduler)
                    .Subscribe((currentIndex) =>
                    {
                        // The border is first detached from its previous parent; if its native
                        // peer was disposed, a new border view replaces it.
                        try
                        {
                            (_currentPhotoEditorBorderView.Parent as ViewGroup)?.RemoveView(_currentPhotoEditorBorderView);
                        }
                        catch (ObjectDisposedException)
                        {
                            _currentPhotoEditorBorderView = new View(this);
                            _currentPhotoEditorBorderView.SetBackgroundResource(Resource.Drawable.border_tag_background);
                            _currentPhotoEditorBorderView.Enabled = false;
                        }

                        // A null index leaves no border shown.
                        if (!currentIndex.HasValue)
                            return;

                        var photoEditorViewVisitor = new EnumerablePhotoEditorViewVisitor();
                        _photoEditorView.Accept(photoEditorViewVisitor);

                        // Photo indices count from the view after the first; for example, index 0
                        // selects the second view the visitor found.
                        var photoEditorViews = photoEditorViewVisitor.PhotoEditorViews.Skip(1).ToList(); //Skip = First view message

                        if (photoEditorViews.Count == 0)
                            return;

                        // The index is used as is on the list after the skip.
                        var currentPhotoEditorView = photoEditorViews[currentIndex.Value] as PhotoEditorView;
                        _currentPhotoEditorBorderView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        _currentPhotoEditorBorderView.Enabled = false;
                        _currentPhotoEditorBorderView.Visibility = ViewStates.Visible;
                        currentPhotoEditorView.AddView(_currentPhotoEditorBorderView);
                    })
                    .DisposeWith(disposeBag);

                // Shows the side of the card that matches the current page.
                this.WhenAnyValue(a => a.ViewModel.CurrentPage)
                    .Subscribe((_) =>
                    {
                        switch (ViewModel.CurrentPage)
                        {
                            case Page.Recto:
                                ShowRecto();
                                break;
                            case Page.Verso:
                                ShowVerso();
                                break;
                            // Only Recto and Verso are shown; any other page throws.
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    })
                    .DisposeWith(disposeBag);

                // Moves the pager with animation whenever the view model's step index changes.
                this.WhenAnyValue(a => a.ViewModel.VirtualIndex)
                    .SubscribeOn(RxApp.MainThreadScheduler)
                    .Subscribe(_ => viewPager.SetCurrentItem(ViewModel.VirtualIndex, true))
                    .DisposeWith(disposeBag);

                // The step count changed, so the adapter must rebuild its pages.
                this.WhenAnyValue(a => a.ViewModel.StepsCount)
                    .Subscribe((_) =>
                    {
                        viewPager.Adapter?.NotifyDataSetChanged();
                    })
                    .DisposeWith(disposeBag);

                // Next and previous labels are refreshed here too, so they update only when the
                // title changes.
                this.WhenAnyValue(a => a.ViewModel.Title)
                    .SubscribeOn(RxApp.MainThreadScheduler)
                    .Subscribe((title) =>
                    {
                        SupportActionBar.Title = title;
                        _title.Text = title;
                        next.Text = ViewModel.NextTitle;
                        previous.Text = ViewModel.PreviousTitle;
                    })
                    .DisposeWith(disposeBag);

                // Message is observed twice: here for the text, and below for the add-text button.
                this.WhenAnyValue(a => a.ViewModel.Message)
                    .Subscribe((message) => { _text.Text = message; })
                    .DisposeWith(disposeBag);

                this.WhenAnyValue(activity => activity.ViewModel.FontSettings.Size)
                    .Subscribe((size) =>
                    {
                        // The verso shows text at 70% of the chosen size; for example, 20 becomes
                        // 14 sp.
                        float textSizeReal = size * 0.7f;
                        _text.SetTextSize(ComplexUnitType.Sp, textSizeReal);
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyValue(activity => activity.ViewModel.FontSettings.Name)
                    .Subscribe((fontFamily) =>
                    {
                        FontHelper.SetTypeFace(_text, fontFamily, Resources, PackageName);
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyValue(activity => activity.ViewModel.FontSettings.Color)
                    .Subscribe((hexColor) =>
                    {
                        // Rebuilding from R, G and B alone gives an opaque color, so any alpha in
                        // the setting is dropped.
                        var color = new Color(hexColor);
                        var calculatedColor = new Color(color.R, color.G, color.B);
                        _text.SetTextColor(calculatedColor);
                    })
                    .DisposeWith(disposeBag);

                // The add-text button shows only while the message is null, empty or whitespace.
                this.WhenAnyValue(a => a.ViewModel.Message)
                    .Subscribe((_) =>
                    {
                        _addTextButton.Visibility = string.IsNullOrWhiteSpace(ViewModel.Message) ?
                            ViewStates.Visible : ViewStates.Gone;
                    })
                    .DisposeWith(disposeBag);

                // Exactly one of the recipients label and the add-recipient button is visible.
                this.WhenAnyValue(a => a.ViewModel.HasRecipient)
                    .Subscribe((hasRecipient) =>
                    {
                        _recipientsLabel.Visibility = hasRecipient ? ViewStates.Visible : ViewStates.Gone;
                        _addRecipientButton.Visibility = hasRecipient ? ViewStates.Gone : ViewStates.Visible;
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyValue(a => a.ViewModel.FormattedAddress)
                    .Subscribe((address) =>
                    {
                        _recipientsLabel.Text = address;
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyValue(a => a.ViewModel.HasVideo)
                    .Subscribe(OnHasVideo)
                    .DisposeWith(disposeBag);

                // Invisible, not Gone, keeps the layout's space when the next control is hidden;
                // the same holds for previous below.
                this.WhenAnyValue(a => a.ViewModel.CanGoNext)
                    .Subscribe((canGoNext) =>
                    {
                        _group_next.Visibility = canGoNext ? ViewStates.Visible : ViewStates.Invisible;
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyValue(a => a.ViewModel.CanGoPrevious)
                    .Subscribe((canGoPrevious) =>
                    {
                        _group_previous.Visibility = canGoPrevious ? ViewStates.Visible : ViewStates.Invisible;
                    })
                    .DisposeWith(disposeBag);

                // Shows one loading dialog while loading. Any other state dismisses the dialog, if
                // there is one, and forgets it.
                this.WhenAnyValue(a => a.ViewModel.IsLoading)
                    .Subscribe((isLoading) =>
                    {
                        if (isLoading && _loadingDialogFragment == null)
                        {
                            _loadingDialogFragment = NewLoadingDialogFragment.NewInstance(string.Empty, false);
                            // Canceling the dialog cancels current work and installs a new token
                            // source for later work.
                            _loadingDialogFragment.Cancel += (sender, args) =>
                            {
                                ActivityStoppedCancellationTokenSource.Cancel();
                                ActivityStoppedCancellationTokenSource = new CancellationTokenSource();
                            };
                            _loadingDialogFragment.Show(SupportFragmentManager, nameof(NewLoadingDialogFragment));
                        }
                        else
                        {
                            _loadingDialogFragment?.DismissAllowingStateLoss();
                            _loadingDialogFragment = null;
                        }
                    })
                    .DisposeWith(disposeBag);

               // Keeps the message picker's font settings in step with the view model.
               this.WhenAnyValue(a => a.ViewModel.FontSettings)
                    .Subscribe((fontSettings) => { MessagePicker.FontSettings = fontSettings; })
                    .DisposeWith(disposeBag);

                // Click streams are mapped to Unit and run the matching view model commands.
                previous.Events().Click
                    .ToUnit()
                    .InvokeCommand(this, activity => activity.ViewModel.PreviousStepClickCommand)
                    .DisposeWith(disposeBag);

                next.Events().Click
                    .ToUnit()
                    .InvokeCommand(this, activity => activity.ViewModel.NextStepClickCommand)
                    .DisposeWith(disposeBag);

                // Tapping the message text and the add-text button run the same command; the
                // recipients label and add-recipient button also share one.
                _text.Events().Click
                    .ToUnit()
                    .InvokeCommand(this, activity => activity.ViewModel.EditMessageClickCommand)
                    .DisposeWith(disposeBag);

                _recipientsLabel.Events().Click
                    .ToUnit()
                    .InvokeCommand(this, activity => activity.ViewModel.EditRecipientClickCommand)
                    .DisposeWith(disposeBag);

                _addTextButton.Events().Click
                    .ToUnit()
                    .InvokeCommand(this, activity => activity.ViewModel.EditMessageClickCommand)
                    .DisposeWith(disposeBag);

                _addRecipientButton.Events().Click
                    .ToUnit()
                    .InvokeCommand(this, activity => activity.ViewModel.EditRecipientClickCommand)
                    .DisposeWith(disposeBag);
            });

            // A tap on a nested editor's action button selects that photo in the photo step.
            var actionButtonPlugin = new ActionButtonPlugin
            {
                Delegate = this
            };
            actionButtonPlugin.ClickEvent += (sender, args) =>
            {
                // IndexOf returns -1 if the clicked editor isn't in
                // PhotoViewModel.PhotoEditorViews.
                var index = PhotoViewModel.PhotoEditorViews.IndexOf(args.PhotoEditorView);
                ViewModel.SetChild(Step.Photo, index);
            };

            // Both plugins are wrapped and kept in fields so OnDestroy can remove the same
            // instances.
            _actionButtonPlugin = new RecursivePlugin(actionButtonPlugin);



            var placeHolderPlugin = new PlaceholderPlugin
            {
                Delegate = this
            };

            _placeHolderPlugin = new RecursivePlugin(placeHolderPlugin);

            // The action button plugin is added before the placeholder plugin.
            _photoEditorView.AddPlugin(_actionButtonPlugin);
            _photoEditorView.AddPlugin(_placeHolderPlugin);
        }

        public PostcardPagerAdapter Adapter { get; set; }

        /// <summary>
        /// Opens the filter screen for an editor view whose image comes from a URI; other sources
        /// do nothing. The result comes back in OnActivityResult with code 345.
        /// </summary>
        public void FilterClick(IPhotoEditorView photoEditorView)
        {
            var _photoEditorView = photoEditorView as PhotoEditorView;
            // A non-URI source, or a view that isn't a PhotoEditorView, gives null here.
            var imgSrc = _photoEditorView.ImageSource as UriImageSource;

            if (imgSrc == null)
            {
                return;
            }

            var deserializedTransforms = DeserializedTransformsOf(_photoEditorView);

            // The filter screen gets the view's size, its serialized transforms and the image URI.
            var intent = new Intent(this, typeof(FilterActivity));
            intent.PutExtra("width", _photoEditorView.Width);
            intent.PutExtra("height", _photoEditorView.Height);
            intent.PutExtra("transforms", deserializedTransforms);
            intent.PutExtra("imagesource", imgSrc.Uri.ToString());

            StartActivityForResult(intent, 345);
        }

        /// <summary>
        /// Opens the overlay screen for the root editor view; the result comes back with code 123.
        /// </summary>
        public void OverlayClick()
        {
            // A card id is required because the overlay screen gets the current card.
            if (ViewModel.CardId == null)
            {
                throw new NullReferenceException("CardId cannot be null when want to add an overlay");
            }

            var deserializedTransforms = DeserializedTransformsOf(_photoEditorView);

            var intent = new Intent(this, typeof(OverlayActivity));
            intent.PutExtra("width", _photoEditorView.Width);
            intent.PutExtra("height", _photoEditorView.Height);
            intent.PutExtra("transforms", deserializedTransforms);
            intent.PutExtra("currentcard", ViewModel.CardId.Value);

            StartActivityForResult(intent, 123);
        }

        /// <summary>
        /// Opens the text screen; its result waits for card initialization and comes back with code
        /// 678.
        /// </summary>
        public void TextClick()
        {
            var deserializedTransforms = DeserializedTransformsOf(_photoEditorView);

            var intent = new Intent(this, typeof(TextActivity));
            intent.PutExtra("width", _photoEditorView.Width);
            intent.PutExtra("height", _photoEditorView.Height);
            intent.PutExtra("transforms", deserializedTransforms);

            StartActivityForResult(intent, 678);
        }

        /// <summary>
        /// Opens the sticker screen with the current card; the result comes back with code 910.
        /// </summary>
        public void StickersClick()
        {
            if (ViewModel.CardId == null)
            {
                throw new NullReferenceException("CardId cannot be null when want to add sticker");
            }

            var deserializedTransforms = DeserializedTransformsOf(_photoEditorView);

            var intent = new Intent(this, typeof(StickerActivity));
            intent.PutExtra("width", _photoEditorView.Width);
            intent.PutExtra("height", _photoEditorView.Height);
            intent.PutExtra("transforms", deserializedTransforms);
            intent.PutExtra("currentcard", ViewModel.CardId.Value);

            StartActivityForResult(intent, 910);
        }
        
        /// <summary>
        /// Returns the serialized form of the view's transforms that implement IViewableTransform;
        /// other transforms are left out.
        /// </summary>
        private string DeserializedTransformsOf(PhotoEditorView photoEditorView)
        {
            return TransformSerializer.Serialize(
                photoEditorView.Transforms.ToList().OfType<IViewableTransform>());
        }

        /// <summary>
        /// Created on first access with the view model's font settings at that moment; later
        /// changes come from the FontSettings subscription.
        /// </summary>
        protected MessagePicker MessagePicker => _messagePicker ??= new MessagePicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this)
        {
            FontSettings = ViewModel.FontSettings
        };



        /// <summary>
        /// Created on first access and reused; ConfigureRecipientPicker subscribes to it in
        /// OnCreate.
        /// </summary>
        protected ContactPicker ContactPicker => _contactPicker ??= new ContactPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this);

        /// <summary>
        /// Subscribes once to picked contacts: they become the view model's recipients and are
        /// saved to the card data source.
        /// </summary>
        private void ConfigureRecipientPicker()
        {
            ContactPicker.Picked += (sender, args) =>
            {
                // A null mapping result becomes an empty list, so Recipients is never set to null
                // here.
                var recipient = _mapper.Map<List<RecipientItemViewModel>>(args.Data.ToList()) ?? new List<RecipientItemViewModel>();

                ViewModel.Recipients = recipient;

                // Fire-and-forget: the handler returns before the recipients are saved.
                Controller.CardDataSource.SetRecipientsAsync(recipient).SafeFireAndForget();
            };
        }

    }
}
