/*
 * Runs the screen where the user picks an overlay image for a postcard and returns the chosen
 * overlay to the caller. OnCreate hands the activity and view model to the controller, reads the
 * serialized transforms from the intent, and builds a data source and a thumbnail once the editor
 * view has been measured. On each activation the view model fetches the resource document; its
 * subjects fill two horizontal lists, where tapping a subject swaps the overlay list and tapping
 * an overlay asks the controller to pick that resource. The controller calls back through the
 * delegate members for images, file writes, temp-directory cleanup and alert dialogs, and
 * SaveClick ends the activity with the serialized overlay. One cancellation token, cancelled in
 * OnDestroy, is shared by the document fetch and every overlay pick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AsyncAwaitBestPractices;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using DynamicData.Kernel;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Utils;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    /// <summary>
    /// Locked to portrait. The activity serves as the controller's delegate, the alert dialogs'
    /// delegate, the overlay adapter's host and the images data source's delegate.
    /// </summary>
    [global::Android.App.Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class OverlayActivity
        : ToolbarActivity<CustomizationOverlayViewModel, CustomizationLocalizedModel, CustomizationOverlayCrossController>
        , ICustomizationResourceCrossControllerDelegate
        , IAlertPostcardDialogFragmentDelegate
        , IOverlayAdapter<OverlayActivity>
        , ICustomizationImagesDataSourceDelegate
    {
        /// <summary>
        /// Names of the intent extras. Transforms carries the serialized transform list as JSON,
        /// and CurrentCard carries the card id.
        /// </summary>
        public static class ExtraKeys
        {
            public const string Width = "width";
            public const string Height = "height";
            public const string Transforms = "transforms";
            public const string CurrentCard = "currentcard";
        }

        /// <summary>
        /// Created on first use. The same instance parses the incoming transforms in InitView and
        /// serializes the result in SaveClick.
        /// </summary>
        private readonly Lazy<JsonTransformSerializer> _transformSerializer = new Lazy<JsonTransformSerializer>();
        private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

        /// <summary>
        /// Created once per activity instance and never replaced, so after OnDestroy cancels it,
        /// any fetch or pick still holding the token sees cancellation.
        /// </summary>
        private CancellationTokenSource ActivityStoppedCancellationTokenSource = new CancellationTokenSource();

        public PhotoEditorView PhotoEditorView { get; set; }

        private ConstraintLayout _constraintLayout { get; set; }
        public RecyclerView RecyclerView { get; set; }
        private RecyclerView _recyclerViewSubject { get; set; }

        private const string FeatureNotAvailable = "featurenotavailable";
        /// <summary>
        /// Cached white image from GetDrawerImageSource. It is built with the size of the first
        /// request and returned unchanged for later sizes, then disposed in OnDestroy.
        /// </summary>
        private IImageSource _drawerImageSource;

        private string _currentOverlay;

        /// <summary>
        /// Index of the selected subject. It starts at 0, matching the first subject's overlays
        /// that UpdateOverlaySubjects shows, and is passed to PickResourceAsync with every overlay
        /// tap.
        /// </summary>
        private int _currentSubjectPosition;

        private NewLoadingDialogFragment _loadingDialogFragment;

        private OverlayAdapter _overlayAdapter;

        private OverlaySubjectAdapter _overlaySubjectAdapter;
        private readonly object _clickBusyLock = new object();
        private bool _clickBusy;

        /// <summary>
        /// Native bitmap built after layout. OnDestroy recycles it.
        /// </summary>
        public Bitmap _thumbnail;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set before InitView because InitView assigns controller properties, and its layout
            // callback calls ConfigurePhotoEditorView, which runs against this delegate and view
            // model.
            Controller.Delegate = this;
            Controller.ViewModel = ViewModel;

            InitView();

            ConfigureBindings();
        }

        protected override void OnDestroy()
        {
            // Cancelled first, so pending fetches and picks stop before the bitmaps they might use
            // are released.
            ActivityStoppedCancellationTokenSource.Cancel();

            // Recycle frees the native pixel memory and Dispose releases the managed wrapper.
            // Nulling the field keeps a second pass from touching a recycled bitmap.
            if (_thumbnail != null)
            {
                _thumbnail.Recycle();
                _thumbnail.Dispose();
                _thumbnail = null;
            }

            if (_drawerImageSource != null)
            {
                _drawerImageSource.Dispose();
                _drawerImageSource = null;
            }
            base.OnDestroy();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.toolbar_menu, menu);

            menu.FindItem(Resource.Id.menu_button_confirm).SetTitle(L.mp_general_ok);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_button_confirm)
            {
                // A ReactiveCommand's Execute does nothing until it is subscribed, so the empty
                // Subscribe is what runs the save.
                ViewModel.SaveCommand.Execute().Subscribe();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void ConfigureBindings()
        {
            // Everything registered here is disposed on deactivation, and the document fetch runs
            // again at every activation.
            this.WhenActivated(disposeBag =>
            {
                ViewModel.GetResourceDocumentCommand.Execute(ActivityStoppedCancellationTokenSource.Token)
                    .Subscribe()
                    .DisposeWith(disposeBag);

                // Moved to the main thread because the handler writes to RecyclerView adapters.
                ViewModel.WhenAnyValue(viewModel => viewModel.ResourceSubjects)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(UpdateOverlaySubjects)
                    .DisposeWith(disposeBag);

                ViewModel.WhenAnyValue(viewModel => viewModel.IsLoading)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(ShowLoaderInLoadingStateOrDismiss)
                    .DisposeWith(disposeBag);
            });
        }

        private void InitView()
        {
            SetContentView(Resource.Layout.activity_overlay);

            PhotoEditorView = FindViewById<PhotoEditorView>(Resource.Id.overlayActivity_photoEditorView);
            SupportActionBar.Title = LocalizeModel.OverlayTitle;

            _constraintLayout = FindViewById<ConstraintLayout>(Resource.Id.overlayActivity_constraintLayout);
            RecyclerView = FindViewById<RecyclerView>(Resource.Id.overlayActivity_recyclerView);
            _recyclerViewSubject = FindViewById<RecyclerView>(Resource.Id.overlayActivity_recyclerViewSubject);

            // Both lists scroll horizontally, from left to right.
            _recyclerViewSubject.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            RecyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));

            ConfigureRecyclerViewAdapters();

            var serializedJson = Intent.GetStringExtra(ExtraKeys.Transforms);
            // Falls back to card id 0 when the extra is absent.
            ViewModel.CardId = Intent.GetIntExtra(ExtraKeys.CurrentCard, 0);
            var transforms = TransformSerializer.Deserialize(serializedJson).OfType<IViewableTransform>().AsList();
            // The first existing overlay transform, or null if the card has none, so the
            // controller can start from the current overlay.
            Controller.ResourceItemTransform = transforms.OfType<ImageOverlayTransform>().FirstOrDefault();
            
            Controller.DataSource = new CustomizationImagesDataSource
                                    {
                                        CustomizationImagesDataSourceType = CustomizationImagesDataSourceType.Others,
                                        Transforms = transforms,
                                        Delegate = this
                                    };

            // Measured sizes are zero until layout has run, so the thumbnail and the editor setup
            // wait for the first global layout.
            PhotoEditorView.DoOnGlobalLayout(
                () =>
                {
                    _thumbnail = Controller.DataSource.CreateThumbnail(new Size(PhotoEditorView.MeasuredWidth, PhotoEditorView.MeasuredHeight), typeof(ImageOverlayTransform)).ToNative();

                    Controller.ConfigurePhotoEditorView();
                });
        }

        private void ConfigureRecyclerViewAdapters()
        {
            // The null checks mean each adapter is created, and its click handler attached, only
            // once.
            if (_overlaySubjectAdapter == null)
            {
                _overlaySubjectAdapter = new OverlaySubjectAdapter();
                _recyclerViewSubject.SetAdapter(_overlaySubjectAdapter);
                _overlaySubjectAdapter.ItemClicked += (sender, args) =>
                {
                    var position = args.GetPosition(_recyclerViewSubject);
                    UpdateSubject(position);
                };
            }

            if (_overlayAdapter == null)
            {
                _overlayAdapter = new OverlayAdapter
                                  {
                                      Delegate = this
                                  };
                RecyclerView.SetAdapter(_overlayAdapter);
                _overlayAdapter.ItemClicked += (sender, args) =>
                {
                    var position = args.GetPosition(RecyclerView);
                    // SafeFireAndForget keeps exceptions from the pick out of the click handler,
                    // and the click does not wait for the download.
                    DownloadOverlayAsync(position).SafeFireAndForget();
                };
            }
        }

        private void UpdateOverlaySubjects(IList<OverlaySubject> overlaySubjects)
        {
            // A null or empty list is ignored, so the lists keep their current contents.
            if (ListUtils.IsEmpty(overlaySubjects))
            {
                return;
            }

            // Shows the first subject's overlays, which matches the initial subject index of 0.
            var overlays = overlaySubjects.First().Items;
            UpdateOverlays(overlays);

            _overlaySubjectAdapter.Items = overlaySubjects;
        }

        private void UpdateOverlays(IList<Overlay> overlays)
        {
            // Null or empty overlay lists leave the previous items in place.
            if (ListUtils.IsEmpty(overlays))
            {
                return;
            }

            _overlayAdapter.Items = overlays;
        }

        private void UpdateSubject(int position)
        {
            _currentSubjectPosition = position;

            // Assumes NumberOfResourceSubjects equals the adapter's item count. With position 2 of
            // 4 subjects, items 0, 1 and 3 are deselected, item 2 is selected, and each row is
            // notified so it redraws.
            for (var index = 0; index < ViewModel.NumberOfResourceSubjects; index++)
            {
                _overlaySubjectAdapter.Items[index].Selected = index == _currentSubjectPosition;

                _overlaySubjectAdapter.NotifyItemChanged(index);
            }

            _overlayAdapter.Items = ViewModel.ResourceSubjects[_currentSubjectPosition].Items;
        }

        private void ShowLoaderInLoadingStateOrDismiss(bool isLoading)
        {
            if (!isLoading)
            {
                // The field can be null after the activity is recreated while the dialog stays
                // attached, so the dialog is looked up by its tag. DismissAllowingStateLoss avoids
                // an exception if state has already been saved.
                _loadingDialogFragment ??= SupportFragmentManager.FindFragmentByTag("NewLoadingDialogFragment") as NewLoadingDialogFragment;
                _loadingDialogFragment?.DismissAllowingStateLoss();
                _loadingDialogFragment = null;
            }
            else
            {
                // Reuses any existing instance, and the IsAdded check keeps repeated true values
                // from showing a second dialog.
                _loadingDialogFragment ??= NewLoadingDialogFragment.NewInstance("");
                if (!_loadingDialogFragment.IsAdded)
                {
                    _loadingDialogFragment.Show(SupportFragmentManager, "NewLoadingDialogFragment");
                }
            }
        }

        private Task DownloadOverlayAsync(int position)
        {
            // Pairs the tapped overlay's position with the selected subject, so the controller can
            // resolve the overlay within that subject.
            return Controller.PickResourceAsync(position, _currentSubjectPosition, ActivityStoppedCancellationTokenSource.Token);
        }

        public OverlayActivity GetActivity()
        {
            return this;
        }

        public void ClickActionOneButton(IAlertPostcardDialogFragment sender, string id = null)
        {
            // A null or unparsable id leaves tag at the enum's default value. Each of the three
            // known alert tags closes the activity, and any other tag does nothing.
            Enum.TryParse(id, out AlertPostcardDialogTags tag);
            switch (tag)
            {
                case AlertPostcardDialogTags.NoInternetConnection:
                    Finish();
                    break;

                case AlertPostcardDialogTags.FeatureNotAvailable:
                    Finish();
                    break;

                case AlertPostcardDialogTags.NoImageSource:
                    Finish();
                    break;
            }
        }

        /// <summary>
        /// The second dialog button takes no action on this screen.
        /// </summary>
        public void ClickActionTwoButton(IAlertPostcardDialogFragment sender, string id = null)
        {
        }

        #region ICustomizationResourceCrossControllerDelegate
        /// <summary>
        /// Resources are extracted to the app's temp path, the same directory that
        /// OnClearTmpDirectory deletes.
        /// </summary>
        public string ExtractResourceDirectoryPath => System.IO.Path.GetTempPath();

        public IPhotoEditorView GetPhotoEditorView()
        {
            return PhotoEditorView;
        }

        public IPhotoEditor GetPhotoEditor()
        {
            // Returns a fresh editor on every call.
            return new PhotoEditor();
        }

        public Size GetPhotoEditorViewSize()
        {
            // Uses the laid-out size, which is zero before the first layout pass.
            return new Size(PhotoEditorView.Width,
                            PhotoEditorView.Height);
        }

        public IImageSource GetImageSource(Quaritro.Image.Transformations.Maui.Foundations.Transformations.IBitmap bitmap)
        {
            return bitmap.ToNative().ToImageSource();
        }

        public void SaveClick(IViewableTransform transforms)
        {
            var intent = new Intent();
            // Only an ImageOverlayTransform is written, under the "overlay" extra. Any other
            // transform still returns an OK result, just with no extra.
            if (transforms is ImageOverlayTransform overlayTransform)
            {
                var serialized = TransformSerializer.Serialize(new List<IImageTransform> { overlayTransform });
                intent.PutExtra("overlay", serialized);
            }

            // Posted to the UI thread because this callback may arrive from a background thread.
            RunOnUiThread(() =>
            {
                SetResult(global::Android.App.Result.Ok, intent);
                SupportFinishAfterTransition();
            });

        }

        public void CloseClick()
        {
            // There is no close button on Android, so reaching this callback throws.
            throw new InvalidOperationException("Android doesn't normally have a Close button");
        }

        public void OnNoInternetConnection(bool hasCache)
        {
            AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(
                SupportFragmentManager,
                new AlertNoOverlayConnectionViewModel(hasCache),
                AlertPostcardDialogTags.NoInternetConnection);
        }

        public Task SaveResourceItemAtPathAsync(string resourcePath, IImageSource imageSource)
        {
            return Task.Run(() =>
            {
                // Runs on a worker thread. The file is created or truncated, and both the bitmap
                // and the stream are disposed afterwards; PNG is lossless, so the quality of 100
                // does not change the output.
                using var bitmap = imageSource.ToAndroidBitmap();
                using var fileStream = File.Open(resourcePath, FileMode.Create, FileAccess.Write);
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, fileStream);
            });
        }

        public IImageSource GetResourceImageSource(ResourceItem resourceItem)
        {
            // Treats the item's Image value as a local file path and wraps it in a file URI.
            return new UriImageSource(global::Android.Net.Uri.FromFile(new Java.IO.File(resourceItem.Image)));
        }

        public IImageSource GetResourcePathImageSource(string resourcePath)
        {
            return new UriImageSource(global::Android.Net.Uri.FromFile(new Java.IO.File(resourcePath)));
        }

        public IViewableTransform GetTransformToDrawImage(IImageSource imageSource)
        {
            // Wraps the image in an overlay transform with a unit rectangle at the origin.
            return new ImageOverlayTransform(
                imageSource,
                new RectangleF(0, 0, 1, 1));
        }

        public void DidDrawerGetTouch(DrawImageTransform drawImageTransform)
        {
            // Only overlay transforms are used here, so a drawer touch is treated as an error.
            throw new InvalidOperationException("This method should not be fired for overlay transforms");
        }

        public void DidResourceUnzippedAtPath(string path)
        {
        }

        public void OnRefreshResources()
        {
        }

        public void OnShouldUpdateAppVersionUncompatibleResourceDocumentVersion()
        {
        }

        public void OnResourceNotAvailable()
        {
            AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(
                SupportFragmentManager,
                new AlertFeatureNotAvailableViewModel(),
                AlertPostcardDialogTags.FeatureNotAvailable);
        }

        public void OnNoImageSource()
        {
            AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(
                SupportFragmentManager,
                new AlertNoOverlayFoundViewModel(),
                AlertPostcardDialogTags.NoImageSource);
        }

        /// <summary>
        /// Recursively deletes the temp directory itself, along with every file in it, including
        /// any resources extracted there.
        /// </summary>
        public void OnClearTmpDirectory()
        {
            var tmpPath = System.IO.Path.GetTempPath();
            if (Directory.Exists(tmpPath))
            {
                Directory.Delete(tmpPath, true);
            }
        }
        #endregion
        
        #region ICustomizationImagesDataSourceDelegate
        public IImageSource GetDrawerImageSource(Size size, CustomizationImagesDataSourceType type)
        {
            // The first call decides the size, and every later call returns that same white image
            // until OnDestroy disposes it.
            _drawerImageSource ??= Bitmaps.WithColor(size, global::Android.Graphics.Color.White).ToImageSource();

            return _drawerImageSource;
        }
        #endregion
    }
}
