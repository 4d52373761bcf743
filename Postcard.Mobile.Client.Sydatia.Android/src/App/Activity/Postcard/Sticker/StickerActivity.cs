/*
 * Hosts a screen where the user picks a sticker from a horizontal list and places it in a photo
 * editor view, then returns the chosen placement to the calling activity. On creation it registers
 * itself as the cross controller's delegate, reads the card id and serialized transforms from the
 * intent, and builds the data source the controller works with. Reactive bindings live only while
 * the activity is activated: they load the resource document, fill the sticker list and show or
 * hide a loading dialog. Tapping a sticker asks the controller to pick that resource, and touching
 * a placed sticker opens a delete menu. The OK toolbar item runs the save command, and SaveClick
 * sends the serialized transform back as the activity result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AsyncAwaitBestPractices;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using DynamicData.Kernel;
using Java.IO;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Utils;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources;
using ReactiveUI;
using Color = Android.Graphics.Color;
using File = Java.IO.File;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Sticker
{
    /// <summary>
    /// Locked to portrait, and implements the controller, menu, alert and data-source delegate
    /// interfaces so each of those components calls back into this activity.
    /// </summary>
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StickerActivity : ToolbarActivity<CustomizationStickersViewModel, CustomizationLocalizedModel,
            CustomizationStickersCrossController>,
            ICustomizationResourceCrossControllerDelegate, IMenuBottomSheetDialogFragmentDelegate,
            IAlertPostcardDialogFragmentDelegate, ICustomizationImagesDataSourceDelegate
    {
        private const string FeatureNotAvailable = "featurenotavailable";

        /// <summary>
        /// The placed sticker touched most recently. DidDrawerGetTouch sets it when it opens the
        /// menu, and the menu's delete click uses it and then clears it.
        /// </summary>
        private DrawImageTransform _drawImageTransform;
        /// <summary>
        /// White canvas created lazily by GetDrawerImageSource and reused on later calls; OnDestroy
        /// disposes it.
        /// </summary>
        private IImageSource _drawerImageSource;

        /// <summary>
        /// Created on first use. It reads the incoming transforms in InitView and writes the
        /// outgoing one in SaveClick.
        /// </summary>
        private readonly Lazy<JsonTransformSerializer> _transformSerializer =
            new Lazy<JsonTransformSerializer>();
        private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

        private StickerAdapter _adapter;
        private ICardFolderService _cardFolderService;
        /// <summary>
        /// Resolved from the service locator on first access, then cached in the field.
        /// </summary>
        private ICardFolderService CardFolderService =>
            _cardFolderService ??= ServiceLocator.Current.GetService<ICardFolderService>();

        private NewLoadingDialogFragment _loadingDialogFragment;

        private MenuBottomSheetDialogFragment _menu;

        /// <summary>
        /// Built anew on every access. It holds only the Delete entry, so the item click handler
        /// never needs to check the id.
        /// </summary>
        public List<MenuItemViewModel> Menu => new List<MenuItemViewModel>
        {
            new MenuItemViewModel
            {
                Id = (int)HistoryCardMenuItem.Delete,
                Label = LocalizeModel.Delete
            }
        };

        /// <summary>
        /// Shared by the resource document load and by sticker picks, and cancelled in OnDestroy so
        /// that pending work stops with the activity.
        /// </summary>
        private CancellationTokenSource ActivityStoppedCancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Keys for intent extras; this activity reads only Transforms and CurrentCard.
        /// </summary>
        public static class ExtraKeys
        {
            public const string Width = "width";
            public const string Height = "height";
            public const string Transforms = "transforms";
            public const string CurrentCard = "currentcard";
        }

        public enum HistoryCardMenuItem
        {
            Delete = 1,
        }

        /// <summary>
        /// Ignores id because Delete is the only menu item. It deletes the transform stored by
        /// DidDrawerGetTouch and then forgets it.
        /// </summary>
        public void OnMenuBottomSheetDialogItemClick(int id)
        {
            ViewModel.DeleteDrawImageTransform.Execute(_drawImageTransform).Subscribe();
            _drawImageTransform = null;
        }

        /// <summary>
        /// The delegate and view model are set before InitView, which writes ViewModel.CardId and
        /// Controller.DataSource and schedules controller configuration.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ((CustomizationStickersCrossController)Controller).Delegate = this;
            Controller.ViewModel = ViewModel;

            InitView();
            ConfigureBindings();
        }

        protected override void OnDestroy()
        {
            // Cancel comes before Dispose so that operations holding the token see the
            // cancellation; the source is not used after this.
            ActivityStoppedCancellationTokenSource.Cancel();
            ActivityStoppedCancellationTokenSource.Dispose();

            // Releases the canvas cached by GetDrawerImageSource; clearing the field makes any
            // later call build a new one.
            if (_drawerImageSource != null)
            {
                _drawerImageSource.Dispose();
                _drawerImageSource = null;
            }

            base.OnDestroy();
        }

        private void ConfigureBindings()
        {
            // Runs on each activation, and everything added to disposeBag is disposed on
            // deactivation, so the document load is issued again on every activation.
            this.WhenActivated(disposeBag =>
            {
                ViewModel.GetResourceDocumentCommand
                    .Execute(ActivityStoppedCancellationTokenSource.Token)
                    .Subscribe()
                    .DisposeWith(disposeBag);

                // Moved to the main thread because UpdateStickers changes the adapter.
                ViewModel
                    .WhenAnyValue(viewModel => viewModel.ResourceSubjects)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(UpdateStickers)
                    .DisposeWith(disposeBag);

                // Also moved to the main thread, since it shows or dismisses a dialog fragment.
                ViewModel
                    .WhenAnyValue(viewModel => viewModel.IsLoading)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(ShowLoaderInLoadingStateOrDismiss)
                    .DisposeWith(disposeBag);
            });
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.toolbarbuttonitem, menu);

            // The single toolbar action is labelled with the localized OK text.
            menu.FindItem(Resource.Id.toolbarbuttonitem_action).SetTitle(L.mp_general_ok);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the OK action is handled here: it fires the view model's save command and
            // consumes the event, while other items go to the base class.
            if (item.ItemId == Resource.Id.toolbarbuttonitem_action)
            {
                ViewModel.SaveCommand.Execute().Subscribe();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void InitView()
        {
            SetContentView(Resource.Layout.activity_sticker);
            _photoEditorView = FindViewById<PhotoEditorView>(Resource.Id.activity_sticker_photoEditorView);
            _constraintLayout = FindViewById<ConstraintLayout>(Resource.Id.activity_sticker_constraintLayout);
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.activity_sticker_recyclerView);
            SupportActionBar.Title = LocalizeModel.StickersTitle;
            // Transforms arrives as serialized JSON, and CardId falls back to 0 when the extra is
            // absent.
            var transforms = Intent.GetStringExtra(ExtraKeys.Transforms);
            ViewModel.CardId = Intent.GetIntExtra(ExtraKeys.CurrentCard, 0);

            // Only viewable transforms are kept. The first DrawImageTransform among them becomes
            // the controller's ResourceItemTransform, which is null when there is none.
            var initialTransforms = TransformSerializer
                    .Deserialize(transforms)
                    .OfType<IViewableTransform>()
                    .AsList();

            Controller.ResourceItemTransform = initialTransforms.OfType<DrawImageTransform>().FirstOrDefault();
            
            // The data source receives the whole list of initial transforms and calls back into
            // this activity as its delegate.
            Controller.DataSource = new CustomizationImagesDataSource
            {
                CustomizationImagesDataSourceType = CustomizationImagesDataSourceType.Others,
                Transforms = initialTransforms,
                Delegate = this,
            };

            _recyclerView.SetLayoutManager(new LinearLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Horizontal
            });

            ConfigureRecyclerViewAdapter();

            // Controller configuration waits for global layout, so that GetPhotoEditorViewSize
            // reports the measured width and height rather than zeros.
            _photoEditorView.DoOnGlobalLayout(() => Controller.ConfigurePhotoEditorView(), true);
        }

        private void ConfigureRecyclerViewAdapter()
        {
            // The guard makes sure the adapter and its click handler are attached only once.
            if (_adapter == null)
            {
                _adapter = new StickerAdapter();
                _recyclerView.SetAdapter(_adapter);
                _adapter.ItemClicked += OnStickerItemClicked;
            }
        }

        private void OnStickerItemClicked(object sender, ItemClickEventArgs args)
        {
            // The adapter position becomes the index passed to the controller. The download is
            // fire-and-forget, so the click handler returns at once.
            var index = args.GetPosition(_recyclerView);
            DownloadStickerAsync(index).SafeFireAndForget();
        }

        private PhotoEditorView _photoEditorView { get; set; }
        private ConstraintLayout _constraintLayout { get; set; }
        private RecyclerView _recyclerView { get; set; }

        public void ClickActionOneButton(IAlertPostcardDialogFragment sender, string id = null)
        {
            // If id does not parse, tag keeps its default value. Each of the three handled tags
            // closes the activity, and any other tag does nothing.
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

        public void ClickActionTwoButton(IAlertPostcardDialogFragment sender, string id = null)
        {
            // Do nothing because no two buttons alert dialog
        }

        private void UpdateStickers(IList<StickerSubject> stickerSubjects)
        {
            // An empty list leaves the current adapter items as they are.
            if (stickerSubjects.IsEmpty())
            {
                return;
            }

            // The list shows the items of the second subject.
            _adapter.Items = stickerSubjects[1].Items;
        }

        private void ShowLoaderInLoadingStateOrDismiss(bool isLoading)
        {
            if (!isLoading)
            {
                // When the field no longer holds the dialog, it is found by its tag, so a dialog
                // that is showing can still be dismissed.
                _loadingDialogFragment = _loadingDialogFragment ??
                                         SupportFragmentManager.FindFragmentByTag(
                                             nameof(NewLoadingDialogFragment)) as NewLoadingDialogFragment;
                // DismissAllowingStateLoss does not throw if the activity's state has already been
                // saved.
                _loadingDialogFragment?.DismissAllowingStateLoss();
                _loadingDialogFragment = null;
                return;
            }

            // Reuses the existing dialog, and the IsAdded check keeps it from being shown a second
            // time while loading stays true.
            _loadingDialogFragment = _loadingDialogFragment ?? NewLoadingDialogFragment.NewInstance();
            if (!_loadingDialogFragment.IsAdded)
            {
                _loadingDialogFragment.Show(SupportFragmentManager, nameof(NewLoadingDialogFragment));
            }
        }

        private Task DownloadStickerAsync(int position)
        {
            // Passes the tapped position and the activity's token to the controller, which picks
            // that resource.
            return Controller.PickResourceAsync(position, 1, ActivityStoppedCancellationTokenSource.Token);
        }

        private readonly object _clickBusyLock = new object();
        private bool _clickBusy;

        public void DidDrawerGetTouch(DrawImageTransform drawImageTransform)
        {
            // A touch is ignored while the menu is resumed. A menu that exists but is not resumed
            // is dismissed and replaced.
            if (_menu != null && _menu.IsResumed) return;

            if (_menu != null)
            {
                _menu.DismissAllowingStateLoss();
                _menu = null;
            }

            // The touched transform is stored before the menu is shown, so the delete item acts on
            // it.
            _drawImageTransform = drawImageTransform;
            _menu = MenuBottomSheetDialogFragment.Instantiate(this, nameof(MenuBottomSheetDialogFragment), Menu);
            _menu.Show(SupportFragmentManager, nameof(MenuBottomSheetDialogFragment));
        }

        public Task SaveResourceItemAtPathAsync(string resourcePath, IImageSource imageSource)
        {
            // Runs on the thread pool. FileMode.Create overwrites any existing file, and PNG is
            // lossless, so the quality value of 100 does not change the output.
            return Task.Run(() =>
            {
                using (var bitmap = imageSource.ToAndroidBitmap())
                using (var stream = System.IO.File.Open(resourcePath, FileMode.Create, FileAccess.Write))
                {
                    bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                }
            });
        }

        public IImageSource GetResourceImageSource(ResourceItem resourceItem)
        {
            // Builds a file URI from the path held in the resource item's Image.
            return new UriImageSource(Uri.FromFile(new File(resourceItem.Image)));
        }

        public IImageSource GetResourcePathImageSource(string resourcePath)
        {
            return new UriImageSource(Uri.FromFile(new File(resourcePath)));
        }

        public IViewableTransform GetTransformToDrawImage(IImageSource imageSource)
        {
            return new DrawImageTransform(null, imageSource, default, 0);
        }

        public void DidResourceUnzippedAtPath(string path)
        {
            // Do nothing
        }

        public void OnRefreshResources()
        {
            // Do nothing
        }

        public void OnShouldUpdateAppVersionUncompatibleResourceDocumentVersion()
        {
            // Do nothing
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
                new AlertNoStickerFoundViewModel(),
                AlertPostcardDialogTags.NoImageSource);
        }

        public void OnNoInternetConnection(bool hasCache)
        {
            AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(
                SupportFragmentManager,
                new AlertNoStickerConnectionViewModel(hasCache),
                AlertPostcardDialogTags.NoInternetConnection);
        }

        public void OnClearTmpDirectory()
        {
            // This is the same temp directory that ExtractResourceDirectoryPath returns; when it
            // exists, it is deleted recursively with all its contents.
            var path = System.IO.Path.GetTempPath();
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        public string ExtractResourceDirectoryPath => System.IO.Path.GetTempPath();

        public void SaveClick(IViewableTransform transform)
        {
            var intent = new Intent();
            // Only a DrawImageTransform is serialized into the "sticker" extra. For any other
            // transform the result is still OK, but the intent carries no extra.
            if (transform is DrawImageTransform drawImageTransform)
            {
                var value = TransformSerializer.Serialize(new List<IImageTransform> { drawImageTransform });
                intent.PutExtra("sticker", value);
            }

            // Setting the result and finishing are both posted to the UI thread.
            RunOnUiThread(() =>
            {
                SetResult(Result.Ok, intent);
                SupportFinishAfterTransition();
            });
        }

        public void CloseClick()
        {
            throw new InvalidOperationException("Android doesn't normally have a Close button");
        }

        public IPhotoEditorView GetPhotoEditorView()
        {
            return _photoEditorView;
        }

        public IPhotoEditor GetPhotoEditor()
        {
            return new PhotoEditor();
        }

        public Size GetPhotoEditorViewSize()
        {
            // Reports the size in pixels, which is zero until the view has been laid out.
            return new Size(_photoEditorView.Width, _photoEditorView.Height);
        }

        public IImageSource GetImageSource(IBitmap bitmap)
        {
            return bitmap.ToNative().ToImageSource();
        }

        public IImageSource GetDrawerImageSource(Size size, CustomizationImagesDataSourceType type)
        {
            // The canvas is a white bitmap of the size from the first call; later calls get it
            // back unchanged, whatever size or type they pass.
            if (_drawerImageSource == null)
            {
                var drawerBitmap = Bitmaps.WithColor(size, Color.White).ToImageSource();
                _drawerImageSource = drawerBitmap;
            }

            return _drawerImageSource;
        }
    }
}
