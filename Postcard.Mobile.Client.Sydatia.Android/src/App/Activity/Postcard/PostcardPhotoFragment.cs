/*
 * Lets the user choose the photo for one postcard position from a grid of device images read from
 * MediaStore, from the system photo picker, or from the camera. A chosen image is copied into the
 * current card's folder under a random .jpg name and shrunk when its shorter side exceeds the
 * card's default height. The file Uri is then passed to the view model's PhotoClickCommand.
 * Permission and picker results share one PickMediaCallBack and come back through
 * ActivityResultReceived: a Uri is a picked image, and a LinkedHashMap is a permission answer that
 * reloads the grid. HasPicture and EditPhoto decide whether the grid or the customization actions
 * are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Threading.Tasks;
using Android.Runtime;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using Android.Animation;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.ExifInterface.Media;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AutoMapper;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor.Image;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Microsoft.Maui.Storage;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Gallery;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Permission;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Validators;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels;
using IOPath = System.IO.Path;
using IOFile = System.IO.File;
using IOStream = System.IO.Stream;
using IOMemoryStream = System.IO.MemoryStream;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using ActivityResult = AndroidX.Activity.Result.ActivityResult;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    /// <summary>
    /// Implements the menu delegate and the child attach listener so that a bottom-sheet menu
    /// attached under this fragment can be wired back to it.
    /// </summary>
    public class PostcardPhotoFragment : PostcardFragment<PostcardPhotoViewModel>, IMenuBottomSheetDialogFragmentDelegate, IFragmentOnAttachListener
    {
        /// <summary>
        /// These values are the ids given to the bottom-sheet menu entries and switched on in
        /// OnMenuBottomSheetDialogItemClick, where any other id throws.
        /// </summary>
        public enum MenuItem
        {
            CameraPhoto = 2,
            LibraryPhoto = 3,
        }

        /// <summary>
        /// Index into ViewModel.HasPicture for the card side this fragment edits, taken from the
        /// "position" argument and defaulting to 0.
        /// </summary>
        protected int Position { get; private set; }
        /// <summary>
        /// Its token is handed to the controller's camera permission check.
        /// </summary>
        private readonly CancellationTokenSource _fragmentStoppedCancellationTokenSource = new CancellationTokenSource();
        private ICardFolderService _cardFolderService;
        private PostcardLocalizedModel _localizeModel;
        /// <summary>
        /// Shared by the media permission request and the camera permission request, so both
        /// answers arrive as a permission map.
        /// </summary>
        private ActivityResultLauncher ActivityResultLauncher { get; set; }
        private ActivityResultLauncher ActivityMediaResultLauncher { get; set; }
        private ActivityResultLauncher ActivityCameraResultLauncher { get; set; }
        private MediaObservableAdapter adapter;
        /// <summary>
        /// Resolved once at construction; its default final-card size is the threshold and target
        /// used when shrinking pictures.
        /// </summary>
        private readonly ICardRatio CardRatio = ServiceLocator.Current.GetService<ICardRatio>();

        /// <summary>
        /// Resolved from the service locator on first access and cached in _localizeModel
        /// afterwards.
        /// </summary>
        public PostcardLocalizedModel LocalizedModel => _localizeModel ??= ServiceLocator.Current.GetService<PostcardLocalizedModel>();

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Registered here and removed in OnDetach, so the listener only exists while the
            // fragment is attached.
            ChildFragmentManager.AddFragmentOnAttachListener(this);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            ChildFragmentManager.RemoveFragmentOnAttachListener(this);
        }

        public void OnAttachFragment(FragmentManager fragmentManager, AndroidX.Fragment.App.Fragment fragment)
        {
            // Any MenuBottomSheetDialogFragment attached under this fragment gets it as Delegate,
            // including one the FragmentManager recreates, so item clicks still reach
            // OnMenuBottomSheetDialogItemClick.
            if (fragment is MenuBottomSheetDialogFragment menuBottomSheetDialogFragment)
                menuBottomSheetDialogFragment.Delegate = this;
        }

        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // One callback instance serves all three contracts; the result type it receives tells
            // them apart in ActivityResultReceived.
            var pickMediaCallBack = new PickMediaCallBack<PostcardPhotoFragment, PostcardPhotoViewModel>(this);
            // AndroidX requires launchers to be registered before the fragment is started, which
            // is why this happens in OnCreate rather than later.
            ActivityResultLauncher = RegisterForActivityResult(new ActivityResultContracts.RequestMultiplePermissions(), pickMediaCallBack);
            ActivityMediaResultLauncher = RegisterForActivityResult(new ActivityResultContracts.PickVisualMedia(), pickMediaCallBack);
            ActivityCameraResultLauncher = RegisterForActivityResult(new ActivityResultContracts.TakePicture(), pickMediaCallBack);
            // The image permission answer comes back as a map through the callback, and the grid
            // is filled there once access is granted.
            RequestPermissions();
        }

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            Position = Arguments?.GetInt("position") ?? 0;
            var view = inflater.Inflate(Resource.Layout.fragment_postcard_photo, container, false);
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewMediaStore);
            _customizationActions = view.FindViewById<Group>(Resource.Id.customizationActions);
            _changePicture = view.FindViewById<ConstraintLayout>(Resource.Id.changePicture);
            _rotate = view.FindViewById<ConstraintLayout>(Resource.Id.rotate);
            _filter = view.FindViewById<ConstraintLayout>(Resource.Id.filter);
            _changePictureTextView = view.FindViewById<TextView>(Resource.Id.changePhotoTextView);
            _rotatePictureTextview = view.FindViewById<TextView>(Resource.Id.rotatePictureTextView);
            _filterTextview = view.FindViewById<TextView>(Resource.Id.filterTextview);

            _changePictureTextView.Text = L.customization_change_picture;
            _rotatePictureTextview.Text = L.customization_rotate_picture;
            _filterTextview.Text = L.customization_filter;

            // Everything registered here lives only while the view is activated and is disposed
            // through disposeBag on deactivation.
            this.WhenActivated(disposeBag =>
            {
                _rotate.Events().Click.ToUnit().InvokeCommand(ViewModel.RotatePictureClickCommand)
                    .DisposeWith(disposeBag);
                _changePicture.Events().Click.ToUnit().InvokeCommand(ViewModel.EditPhotoClickCommand)
                    .DisposeWith(disposeBag);
                _filter.Events().Click.ToUnit().InvokeCommand(ViewModel.FilterCommand)
                    .DisposeWith(disposeBag);

                // Answers the view model's camera permission interaction with the controller's
                // result.
                ViewModel.CheckCameraPermission.RegisterHandler(async interaction =>
                {
                    var permission = await PostCardActivity.Controller.CheckCameraPermissionAsync(_fragmentStoppedCancellationTokenSource.Token);
                    interaction.SetOutput(permission);
                }).DisposeWith(disposeBag);

                // Either picture presence or edit mode changing re-runs UpdateView to switch
                // between the grid and the customization actions.
                this.WhenAnyValue(f => f.ViewModel.HasPicture).Subscribe(_ =>
                  {
                      UpdateView();
                  }).DisposeWith(disposeBag);

                this.WhenAnyValue(f => f.ViewModel.EditPhoto).Subscribe(_ =>
                {
                    UpdateView();
                }).DisposeWith(disposeBag);

                // Refills the grid on every activation when access is already granted, besides the
                // refill after a permission answer.
                if (CheckPermissions() == Permission.Granted)
                {
                    adapter.MediaStoreItems = GetImages().Cast<IItem>().ToList();
                }
            });
            // The picker handlers are attached and its saved state restored before the grid is
            // built; ConfigureRecyclerView creates the adapter that the activation block writes
            // to.
            ConfigurePhotoCameraPicker();
            // savedInstanceState is null on a first creation; otherwise it holds what
            // OnSaveInstanceState stored.
            PhotoCameraPicker.RestoreState(savedInstanceState);
            ConfigureRecyclerView();
            return view;
        }

        #region RecyclerView
        private RecyclerView _recyclerView { get; set; }
        private Group _customizationActions { get; set; }
        private ConstraintLayout _changePicture { get; set; }
        private ConstraintLayout _rotate { get; set; }
        private ConstraintLayout _filter { get; set; }
        private TextView _changePictureTextView { get; set; }
        private TextView _rotatePictureTextview { get; set; }
        private TextView _filterTextview { get; set; }
      

        private void ConfigureRecyclerView()
        {
            var items = new List<IItem>();
            // The adapter shows the import tile first and then the MediaStore images; it starts
            // with an empty list that GetImages fills later.
            adapter = new MediaObservableAdapter
            {
                FirstItemType = MediaType.ImportPhoto,
                AdapterType = MediaType.Photo,
                ImportItem = new PhotoImportItem
                {
                    ImageRessource = Resource.Drawable.ic_picture_home,
                    Text = "Photo"
                },
                MediaStoreItems = items
            };
            // A MediaStore tile sets that image as the picture, and the import tile opens the
            // camera/library menu instead.
            adapter.ItemClicked += async (sender, args) =>
                {
                    var item = args.Item;
                    switch (item)
                    {
                        case PhotoMediaStore photoMediaStore:
                            try
                            {
                                await SetPictureAsync(photoMediaStore);
                            }
                            catch (Exception)
                            {
                                // The picture could not be read; keep the current one.
                            }
                            break;
                        case PhotoImportItem _:
                            OpenPhotoMenu();
                            break;
                    }
                };
            _recyclerView.SetAdapter(adapter);
            // Four columns, scrolling vertically.
            _recyclerView.SetLayoutManager(new GridLayoutManager(Context, 4, LinearLayoutManager.Vertical, false));
        }

        #endregion

        #region IActivityResultReceiver

        /// <summary>
        /// Legacy activity results are forwarded to the camera picker, but only from inside an
        /// activation and after the controller signals CardInitialized.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            IDisposable disposable = null;
            disposable = this.WhenActivated(disposeBag =>
            {
                using (disposable)
                {
                    // Waiting on CardInitialized keeps the picker's Picked handler, which works on
                    // the card's folder, from running before the card exists.
                    if (Activity is PostcardActivity activity)
                        activity.Controller.CardInitialized.Subscribe(s =>
                            {
                                PhotoCameraPicker.OnActivityResult(requestCode, (global::Android.App.Result)resultCode, data);
                            })
                            .DisposeWith(disposeBag);
                }
            });
        }

        public override void OnSaveInstanceState(global::Android.OS.Bundle outState)
        {
            // Stores the picker's state so RestoreState in OnCreateView can pick it up after
            // recreation.
            PhotoCameraPicker.SaveState(outState);
        }

        /// <summary>
        /// A null result, as the photo picker gives on cancel, is ignored.
        /// </summary>
        public override async void ActivityResultReceived(Java.Lang.Object result)
        {
            if (result == null)
                return;

            switch (result)
            {
                case global::Android.Net.Uri uri:
                {
                    // Produces an upright in-memory copy of the picked image; it is disposed in
                    // the finally block once it has been copied into the card folder.
                    var inputFile = NormalizeImageForUri(uri);
                    try
                    {
                        await SetPictureAsync(inputFile);
                    }
                    finally
                    {
                        if (inputFile != null)
                            await inputFile.DisposeAsync();
                    }
                    
                    break;
                }
                // A permission answer reloads the grid only when image access is now granted;
                // otherwise the grid keeps its items.
                case Java.Util.LinkedHashMap _:
                    if (CheckPermissions() == Permission.Granted)
                        adapter.MediaStoreItems = GetImages().Cast<IItem>().ToList();
                    break;
            }
        }

        #endregion

        #region Permission
        
        private void RequestPermissions()
        {
            // Asks for image read access through the shared launcher.
            PermissionsRequestHelper.RequestPermissions(Activity, PermissionsRequestHelper.MediaType.Images, ActivityResultLauncher);
        }

        private void RequestCameraPermission()
        {
            // Uses the same launcher, so the answer arrives as a permission map and only triggers
            // the grid reload check; it does not open the camera.
            PermissionsRequestHelper.RequestCameraPermission(Activity, ActivityResultLauncher);
        }

        private Permission CheckPermissions()
        {
            return PermissionsRequestHelper.CheckPermissions(Activity, PermissionsRequestHelper.MediaType.Images);
        }

        #endregion

        private void UpdateView()
        {
            // Returns early until the activity adapter exists and HasPicture has entries, which
            // keeps the index below from reading an empty list.
            if (PostCardActivity.Adapter == null || this.ViewModel.HasPicture.Count == 0)
                return;

            // Position must be below HasPicture.Count. Example: EditPhoto false and
            // HasPicture[Position] true hide the grid and show the rotate/change/filter actions;
            // either EditPhoto true or no picture shows the grid.
            var isPictureEditor = this.ViewModel.EditPhoto || !ViewModel!.HasPicture[this.Position];
            _recyclerView.Visibility = isPictureEditor ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
            _customizationActions.Visibility = isPictureEditor ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
        }

        private async Task SetPictureAsync(IOStream inputFile, CancellationToken defaultCancellationToken = default)
        {
            // A default token is replaced by the activity-stopped token, so leaving the activity
            // cancels the copy.
            var cancellationToken = defaultCancellationToken == CancellationToken.None
                 ? PostCardActivity.ActivityStoppedCancellationTokenSource.Token
                 : defaultCancellationToken;
            try
            {
                // Loading stays on for the copy and the nested resize; cancellation is swallowed,
                // and the finally block clears the flag either way.
                this.ViewModel.Parent.IsLoading = true;

                // Each picture gets its own new file in the card folder.
                string path = GeneratePathForPicture();

                await using (var outputFile = IOFile.OpenWrite(path))
                    await inputFile.CopyToAsync(outputFile, cancellationToken);

                // Stops before resizing if cancellation came during the copy.
                cancellationToken.ThrowIfCancellationRequested();

                await SetPictureWithoutCopyAsync(path, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                this.ViewModel.Parent.IsLoading = false;
            }
        }

        private async Task SetPictureWithoutCopyAsync(string path, CancellationToken defaultCancellationToken = default)
        {
            var cancellationToken = defaultCancellationToken == CancellationToken.None
                ? PostCardActivity.ActivityStoppedCancellationTokenSource.Token
                : defaultCancellationToken;
            try
            {
                this.ViewModel.Parent.IsLoading = true;

               
                // Shrinks the file in place when it is larger than the card needs, so the command
                // below always reads the final file at this path.
                await ResizeImageIfNecessaryAsync(path, cancellationToken);
                   

                cancellationToken.ThrowIfCancellationRequested();
                // The command runs only when subscribed, hence the Subscribe call. The file Uri is
                // passed with a mutable decode at half resolution (InSampleSize 2).
                this.ViewModel.PhotoClickCommand.Execute(new UriImageSource(global::Android.Net.Uri.FromFile(new Java.IO.File(path)), new ImageSourceOption()
                {
                    InMutable = true,
                    InSampleSize = 2
                })).Subscribe();
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                this.ViewModel.Parent.IsLoading = false;
            }
        }

        private string GeneratePathForPicture()
        {
            // The folder belongs to the current card, reached through the view model parent's
            // delegate as a PostcardCrossController.
            var directoryPath =
                (ViewModel.Parent.Delegate as PostcardCrossController)!.CardDataSource.CardFolder;
            
            // The "N" format gives 32 hex digits without hyphens, so each call yields a fresh file
            // name.
            var fileName = $"{Guid.NewGuid():N}.jpg";

            return IOPath.Combine(directoryPath, fileName);
        }

        /// <summary>
        /// The Uri's path is opened as a plain file path and the stream is closed after the copy
        /// finishes.
        /// </summary>
        private async Task SetPictureAsync(global::Android.Net.Uri uri, CancellationToken cancellationToken = default)
        {
            // Open the file stream from the URI
            await using (var inputFile = IOFile.OpenRead(uri.Path))
                await SetPictureAsync(inputFile, cancellationToken);
        }

        private async Task SetPictureAsync(PhotoMediaStore photoMediaStore, CancellationToken cancellationToken = default)
        {
            // Only the path from the MediaStore _data column goes into the Uri; the overload above
            // then opens that path as a file.
            using var uriBuilder = new global::Android.Net.Uri.Builder();
            var uri = uriBuilder.Path(photoMediaStore.Path).Build();
            await SetPictureAsync(uri, cancellationToken);
        }

        private IList<object> GetImages()
        {
            // From API 29 the external volume content Uri is requested explicitly; older versions
            // use the legacy external content Uri.
            var collection = (int)Build.VERSION.SdkInt >= 29 ? MediaStore.Images.Media.GetContentUri(MediaStore.VolumeExternal) : MediaStore.Images.Media.ExternalContentUri;
            // Reads the row id and the file path column, newest photo first by date taken.
            var projection = new[] { "_id", "_data" };
            var sortOrder = "datetaken DESC";
            var items = new List<object>();
            using var cursor = Context.ContentResolver.Query(collection, projection, null, null, sortOrder);
            // A null cursor yields an empty grid instead of an exception.
            if (cursor == null)
                return items;

            while (cursor.MoveToNext())
                items.Add(new PhotoMediaStore
                {
                    Id = cursor.GetLong(projection[0]),
                    Path = cursor.GetString(projection[1])
                });

            return items;
        }

        /// <summary>
        /// Rejects an empty path or a missing file, then rewrites the file at the same path only
        /// when its shorter side exceeds the card's default height; smaller images are left
        /// untouched.
        /// </summary>
        private async Task ResizeImageIfNecessaryAsync(string path, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("Image path cannot be null or empty.", nameof(path));

            if (!IOFile.Exists(path))
                throw new System.IO.FileNotFoundException("Image file not found at the specified path: " + path, path);

            // InJustDecodeBounds reads only the dimensions into options without allocating pixel
            // memory.
            var options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };
            await BitmapFactory.DecodeFileAsync(path, options).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            var height = options.OutHeight;
            var width = options.OutWidth;
            var defaultSize = CardRatio.GetDefaultSizeForFinalCard().ToSize();

            // Example with a 4000x3000 photo and a default height of 1000: 3000 > 1000, so the
            // sample size is 2, the decode gives 2000x1500, and ScaleBitmap makes it 1333x1000.
            if (Math.Min(width, height) > defaultSize.Height)
            {
                var inSampleSize = CalculateInSampleSize(width, height, defaultSize.Height);

                // The reduced copy goes to the cache directory, so the original stays intact until
                // compression has succeeded.
                string reduceCopyPath = IOPath.Combine(Context.CacheDir.AbsolutePath, $"{Guid.NewGuid():N}.jpg");
                cancellationToken.ThrowIfCancellationRequested();

                // The same options object now performs a real, subsampled decode.
                options.InJustDecodeBounds = false;
                options.InSampleSize = inSampleSize;

                try
                {
                    await CompressImageAsync(path, reduceCopyPath, options, defaultSize.Height, cancellationToken).ConfigureAwait(false);

                    // The original is replaced by the reduced copy under the same path, so callers
                    // keep using the same path.
                    if (IOFile.Exists(path))
                        IOFile.Delete(path);

                    IOFile.Move(reduceCopyPath, path);
                }
                finally
                {
                    // Removes the temporary copy when the move did not happen, for example after a
                    // cancellation or a failed compression.
                    if (IOFile.Exists(reduceCopyPath))
                        IOFile.Delete(reduceCopyPath);
                }
            }
        }

        /// <summary>
        /// Returns the largest power of two that keeps the shorter side at or above maxDesiredSize
        /// after subsampling, so the later scale only shrinks. Example: shorter side 3000 and max
        /// 1000 give 2, because 3000/2 = 1500 ≥ 1000 but 3000/4 = 750 &lt; 1000.
        /// </summary>
        private int CalculateInSampleSize(int width, int height, int maxDesiredSize)
        {
            int inSampleSize = 1;
            while (Math.Min(width, height) / (inSampleSize * 2) >= maxDesiredSize)
            {
                inSampleSize = inSampleSize * 2;
            }
            return inSampleSize;
        }
        

        /// <summary>
        /// Decodes with the sample size in options, scales the shorter side to maxDesiredSize and
        /// writes a JPEG at quality 80 to outputPath.
        /// </summary>
        private async Task CompressImageAsync(string inputPath, string outputPath, BitmapFactory.Options options, int maxDesiredSize, CancellationToken cancellationToken)
        {
            await using (var input = IOFile.OpenRead(inputPath))
            {
                var rect = new Rect();
                // The Rect receives the decoder's padding output and is not used afterwards.
                using var bitmap = await BitmapFactory.DecodeStreamAsync(input, rect, options).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();

                await using var output = IOFile.OpenWrite(outputPath);

                using Bitmap newBitmap = ScaleBitmap(bitmap, maxDesiredSize);
                cancellationToken.ThrowIfCancellationRequested();

                await newBitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 80, output).ConfigureAwait(false);

                // Recycle releases the native pixel buffers at once rather than waiting for the
                // using blocks and the garbage collector.
                newBitmap.Recycle();
                bitmap.Recycle();
            }
        }

        /// <summary>
        /// Sets the shorter side to max and scales the longer side by the same ratio, truncating
        /// toward zero. Example: 1500x2000 with max 1000 gives ratio 1.5 and 1000x1333; a square
        /// becomes max by max.
        /// </summary>
        private Bitmap ScaleBitmap(Bitmap bm, int max)
        {
            var width = bm.Width;
            var height = bm.Height;
            if (width < height)
            {
                var ratio = (float)width / max;
                width = max;
                height = (int)(height / ratio);
            }
            else if (height < width)
            {
                var ratio = (float)height / max;
                height = max;
                width = (int)(width / ratio);
            }
            else
            {
                height = max;
                width = max;
            }
            return Bitmap.CreateScaledBitmap(bm, width, height, false);
        }

        /// <summary>
        /// The content is buffered in memory because it is read twice, once for EXIF and once for
        /// decoding. The caller owns and disposes the returned stream.
        /// </summary>
        private IOStream NormalizeImageForUri(global::Android.Net.Uri imageUri)
        {
            // Read the image from the Uri
            using var stream = Activity.ContentResolver.OpenInputStream(imageUri);
            var memoryStream = new IOMemoryStream();
            stream!.CopyTo(memoryStream);
            memoryStream.Position = 0;

            // Get the image orientation
            var exif = new ExifInterface(memoryStream);
            // A missing orientation tag counts as Normal.
            var orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, (int)global::Android.Media.Orientation.Normal);

            // Correct the image orientation
            memoryStream.Position = 0;
            // Decodes at full resolution; a null result means the data could not be decoded as an
            // image.
            var originalBitmap = BitmapFactory.DecodeStream(memoryStream);

            if (originalBitmap == null)
            {
                memoryStream.Position = 0;
                // Undecodable data is passed on unchanged from the start of the buffer.
                return memoryStream; // Return the original image if the bitmap could not be decoded
            }

            var matrix = new Matrix();
            // Only the 90, 180 and 270 rotations are applied; other orientation values keep an
            // identity matrix, but the image is still re-encoded below.
            switch (orientation)
            {
                case (int)global::Android.Media.Orientation.Rotate90:
                    matrix.SetRotate(90);
                    break;
                case (int)global::Android.Media.Orientation.Rotate180:
                    matrix.SetRotate(180);
                    break;
                case (int)global::Android.Media.Orientation.Rotate270:
                    matrix.SetRotate(270);
                    break;
            }

            // The last argument turns on filtering while the matrix is applied.
            var rotatedBitmap = Bitmap.CreateBitmap(originalBitmap, 0, 0, originalBitmap.Width, originalBitmap.Height, matrix, true);
            var correctedStream = new IOMemoryStream();
            // The upright image is re-encoded as JPEG at quality 80, so the EXIF orientation no
            // longer has to be applied when the image is read.
            rotatedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 80, correctedStream);
            correctedStream.Position = 0;

            originalBitmap.Dispose();
            rotatedBitmap.Dispose();

            return correctedStream;
        }

        private void ImagePickerOnCanceled(object sender1, EventArgs eventArgs)
        {
        }

        #region Camera

        /// <summary>
        /// Created on first use and kept for the fragment's lifetime, so its saved state and event
        /// handlers stay on one instance.
        /// </summary>
        protected PhotoCameraPicker PhotoCameraPicker =>
            _photoCameraPicker ?? (_photoCameraPicker = new PhotoCameraPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.FragmentComponentWrapper)this));

        private PhotoCameraPicker _photoCameraPicker;

        private void ConfigurePhotoCameraPicker()
        {
            // Removing the handlers before adding them keeps repeated OnCreateView calls from
            // subscribing twice.
            PhotoCameraPicker.Picked -= PhotoCameraPickerOnPicked;
            PhotoCameraPicker.Canceled -= ImagePickerOnCanceled;
            PhotoCameraPicker.Picked += PhotoCameraPickerOnPicked;
            PhotoCameraPicker.Canceled += ImagePickerOnCanceled;
        }

        /// <summary>
        /// The camera wrote straight into a card-folder file created by GeneratePathForPicture, so
        /// the picture only needs resizing, not copying.
        /// </summary>
        private async void PhotoCameraPickerOnPicked(object sender, PickerEventArgs<global::Android.Net.Uri> e)
        {
            await SetPictureWithoutCopyAsync(e.Data.Path);
        }
        #endregion

        #region Menu

        private MenuBottomSheetDialogFragment _photoMenu = null;

        /// <summary>
        /// See <see cref="OnMenuBottomSheetDialogItemClick"/> for action after user selection.
        /// </summary>
        private void OpenPhotoMenu()
        {
            // The entries are rebuilt from the localized labels each time the menu opens; the same
            // tag is used to show it in the child fragment manager.
            _photoMenu = MenuBottomSheetDialogFragment.Instantiate(this.Context, "MenuBottomSheetDialogFragment", PhotoMenuItemViewModels);
           _photoMenu.Show(ChildFragmentManager, "MenuBottomSheetDialogFragment");
        }

        public void OnMenuBottomSheetDialogItemClick(int id)
        {
            switch (id)
            {
                case (int)MenuItem.CameraPhoto:
                    // With camera access, the camera writes into a new card-folder file given as a
                    // file Uri; without it, only the permission request starts, and the user has
                    // to choose the entry again.
                    if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(Activity, global::Android.Manifest.Permission.Camera) == Permission.Granted)
                    {
                        var path = GeneratePathForPicture();
                        var uri = global::Android.Net.Uri.FromFile(new Java.IO.File(path));
                        PhotoCameraPicker.Pick(uri);
                    }
                    else
                    {
                        RequestCameraPermission();
                    }

                    break;
                case (int)MenuItem.LibraryPhoto:
                    // Launch the photo picker and let the user choose only images.
                    ActivityMediaResultLauncher.Launch(new PickVisualMediaRequest.Builder()
                        .SetMediaType(ActivityResultContracts.PickVisualMedia.ImageOnly.Instance).Build());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A new list is built on each access, with ids matching the MenuItem values handled in
        /// OnMenuBottomSheetDialogItemClick.
        /// </summary>
        public List<MenuItemViewModel> PhotoMenuItemViewModels => new()
        {
            new MenuItemViewModel
            {
                Id = (int) MenuItem.CameraPhoto,
                Label = LocalizedModel.TakePicture
            },
            new MenuItemViewModel
            {
                Id = (int) MenuItem.LibraryPhoto,
                Label = LocalizedModel.Library
            }
        };

        #endregion
    }
}
