/*
 * Shows the device's videos in a four-column grid and sends chosen or recorded videos to a trim
 * step before handing them to the view model. Gallery entries and the system photo picker first
 * copy their video into a fixed temporary file, while camera results are passed to the trim picker
 * as they are. After trimming, the output's duration is read and sent with its path through
 * VideoClickCommand. Permission requests and the photo picker use activity-result launchers that
 * share one callback. The three picker objects report through OnActivityResult and their Picked
 * and Canceled events, which are subscribed in OnCreate and removed in OnDestroy.
 */
using System.Reactive.Disposables.Fluent;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Views;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Gallery;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Android.App.Video;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Permission;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using ReactiveUI;
using System.Diagnostics;
using Android;
using Android.Content.PM;
using Android.Media;
using Android.Runtime;
using AndroidX.Core.Content;
using Quaritro.Xamarin.CrossPlatform;
using Java.Util;
using Microsoft.Maui.ApplicationModel;
using System.Reactive;
using System.Reactive.Disposables;
using JavaIO = Java.IO;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
	/// <summary>
	/// Registers itself as attach listener on ChildFragmentManager so it can set itself as delegate
	/// of the bottom-sheet menu and receive its item clicks.
	/// </summary>
	public class PostcardVideoFragment : PostcardFragment<PostcardVideoViewModel>, IMenuBottomSheetDialogFragmentDelegate, IFragmentOnAttachListener
	{
		private const int PERMISSION_GALLERY_VIDEO_REQUEST_CODE = 200;

		/// <summary>
		/// Ids given to the bottom-sheet menu entries; OnMenuBottomSheetDialogItemClick casts the
		/// clicked id back to this enum.
		/// </summary>
		public enum MenuItem
		{
			CameraVideo = 1,
			LibraryVideo = 4
		}
		/// <summary>
		/// Used only by VideoPickedAsync; the other copy and trim paths take the activity's
		/// ActivityStoppedCancellationTokenSource token instead.
		/// </summary>
		private readonly CancellationTokenSource _activityStoppedCancellationTokenSource =
			new CancellationTokenSource();
		private PostcardLocalizedModel? _localizeModel;

		private RecyclerView? _recyclerView { get; set; }
		private MediaObservableAdapter? adapter;
		private MenuBottomSheetDialogFragment? _videoMenu;

		private VideoPickerSupport? _videoPicker;
		private VideoCameraPicker? _videoCameraPicker;
		private VideoTrimPicker? _videoTrimPicker;
		private ActivityResultLauncher? ActivityResultLauncher { get; set; } 
		private ActivityResultLauncher? ActivityMediaResultLauncher { get; set; }
		private ActivityResultLauncher? ActivityCameraResultLauncher { get; set; }

		public PostcardLocalizedModel LocalizedModel
		{
			// Resolved from the service locator on first access and cached in _localizeModel.
			get { return _localizeModel ??= ServiceLocator.Current.GetService<PostcardLocalizedModel>()!; }
		}

		public override void OnCreate(Bundle? savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The pickers are wired and the launchers registered here, because AndroidX requires
			// RegisterForActivityResult to be called while the fragment is being created, before
			// it starts.
			ConfigureVideoCameraPicker();
			ConfigureVideoPicker();
			ConfigureVideoTrimPicker();
			
			// One callback instance is shared by the permission, photo-picker and camera
			// launchers.
			var callback = new PickMediaCallBack<PostcardVideoFragment, PostcardVideoViewModel>(this);;
			ActivityResultLauncher = RegisterForActivityResult(new ActivityResultContracts.RequestMultiplePermissions(), callback);
			ActivityMediaResultLauncher = RegisterForActivityResult(new ActivityResultContracts.PickVisualMedia(), callback);
			ActivityCameraResultLauncher = RegisterForActivityResult(new ActivityResultContracts.CaptureVideo(), callback);
			// Asks for video media access as soon as the fragment is created; the permission map
			// case in ActivityResultReceived reloads the grid once access is granted.
			RequestPermissions();
		}
		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// Listening on the child manager lets OnAttachFragment hand this fragment to the video
			// menu as its delegate; the listener is removed again in OnDetach.
			ChildFragmentManager.AddFragmentOnAttachListener(this);
		}

		public override void OnDetach()
		{
			base.OnDetach();
			ChildFragmentManager.RemoveFragmentOnAttachListener(this);
		}

		public override void OnDestroy()
		{
			// Detaches the handlers added by the Configure methods so the pickers stop calling
			// into this fragment once it is destroyed.
			VideoPicker.Picked -= VideoPickerOnPicked;
			VideoPicker.Canceled -= VideoPickerOnCanceled;
			VideoCameraPicker.Picked -= VideoCameraPickerOnPicked;
			VideoCameraPicker.Canceled -= VideoCameraPickerOnCanceled;
			VideoTrimPicker.Picked -= VideoTrimPickerOnPicked;
			VideoTrimPicker.Canceled -= VideoTrimPickerOnCanceled;
			base.OnDestroy();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_postcard_video, container, false);
			ArgumentNullException.ThrowIfNull(view, nameof(view));
			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.videos);
			// On each activation, the grid is reloaded if permission is already granted, and the
			// view model's camera-permission interaction is answered through the activity
			// controller; the handler is disposed with the activation.
			this.WhenActivated(
				disposeBag =>
				{
					if (CheckPermissions() == Permission.Granted)
					{
						// Depends on adapter having been created by ConfigureRecyclerView, which
						// runs before this method returns.
						adapter!.MediaStoreItems = GetVideos().Cast<IItem>().ToList();
					}

					ViewModel!.CheckCameraPermission
						.RegisterHandler(
							async interaction =>
							{
								var result = await PostCardActivity.Controller!.CheckCameraPermissionAsync(PostCardActivity.ActivityStoppedCancellationTokenSource.Token);
								interaction.SetOutput(result);
							})
						.DisposeWith(disposeBag);
				});
			// Restores the camera picker from the saved bundle, if there is one.
			VideoCameraPicker.RestoreState(savedInstanceState);
			ConfigureRecyclerView();
			return view;
		}

		private void ConfigureRecyclerView()
		{
			var mediaItems = new List<IItem>();
			// The grid starts with an empty store list; ImportItem supplies the tile that opens
			// the video menu.
			adapter = new MediaObservableAdapter
			{
				FirstItemType = MediaType.ImportVideo,
				AdapterType = MediaType.Video,
				ImportItem = new VideoImportItem
				{
					ImageRessource = Resource.Drawable.fa_regular_images_t,
					Text = "Video"
				},
				MediaStoreItems = mediaItems,
			};

			// The import tile opens the camera and library menu, while a store video is copied and
			// sent to trimming by SetVideoAsync; other item types are ignored.
			adapter.ItemClicked += async (sender, args) =>
			{
				var item = args.Item;
				switch (item)
				{
					case VideoImportItem:
						OpenVideoMenu();
						break;
					case VideoMediaStore mediaStore:
						await SetVideoAsync(mediaStore);
						break;
				}
			};
			_recyclerView!.SetAdapter(adapter);
			// Four columns, vertical scrolling, not reversed.
			_recyclerView.SetLayoutManager(new GridLayoutManager(Context, 4, GridLayoutManager.Vertical, false));
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent? data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// The result is offered to each picker in turn, and handling stops at the first picker
			// that returns true.
			if (VideoPicker.OnActivityResult(requestCode, (global::Android.App.Result)resultCode, data)) return;
			if (VideoCameraPicker.OnActivityResult(requestCode, (global::Android.App.Result)resultCode, data)) return;
			// For a trim result, an intent carrying the "trim_error" extra shows the video error
			// alert; a null intent shows nothing.
			if (VideoTrimPicker.OnActivityResult(requestCode, (global::Android.App.Result)resultCode, data))
			{
				if (data == null) return;
				if (data.HasExtra("trim_error"))
				{
					var fragment =
						new AlertPostcardDialogFragment
						{
							Arguments =
								MvcDialogFragmentBase<AlertViewModel>.GenerateArguments(new AlertVideoErrorOccured())
						};
					fragment?.Show(FragmentManager, nameof(AlertPostcardDialogFragment));
				}

				return;
			}

		}


		/// <summary>
		/// A Uri from the photo picker is copied to the temporary file and trimmed. A LinkedHashMap
		/// from the permission request reloads the grid if video access is now granted. Other
		/// result types are ignored.
		/// </summary>
		public override async void ActivityResultReceived(Java.Lang.Object result)
		{
			switch (result)
			{
				case Uri uri:
					var path = await VideoPickedAsync(uri);
					if (path != null)
						VideoTrimPicker.Pick(path);
					break;
				case LinkedHashMap:
					if (CheckPermissions() == Permission.Granted)
					{
						adapter!.MediaStoreItems = GetVideos().Cast<IItem>().ToList();
					}
					break;
			}
		}
		private void RequestPermissions()
		{
			PermissionsRequestHelper.RequestPermissions(Activity!, PermissionsRequestHelper.MediaType.Videos, ActivityResultLauncher!);
		}

		private void RequestCameraPermission()
		{
			PermissionsRequestHelper.RequestCameraPermission(Activity!, ActivityResultLauncher!);
		}

		private Permission CheckPermissions()
		{
			return PermissionsRequestHelper.CheckPermissions(Activity!, PermissionsRequestHelper.MediaType.Videos);
		}

		public void OnAttachFragment(FragmentManager fragmentManager, AndroidX.Fragment.App.Fragment fragment)
		{
		    if (fragment is MenuBottomSheetDialogFragment mbsdf)
		    {
				mbsdf.Delegate = this;
		    }
		}
		
		private IList<object> GetVideos()
		{
			// From Android 10 (Q) the URI is built for MediaStore.VolumeExternal; older versions
			// use the legacy external content URI.
			var uri = Build.VERSION.SdkInt >= BuildVersionCodes.Q
			    ? MediaStore.Video.Media.GetContentUri(MediaStore.VolumeExternal)
			    : MediaStore.Video.Media.ExternalContentUri;

			var projection = new[]
			{
			    MediaStore.Video.Media.InterfaceConsts.Id,
			    MediaStore.Video.Media.InterfaceConsts.BucketId,
			    MediaStore.Video.Media.InterfaceConsts.BucketDisplayName,
			    MediaStore.Video.Media.InterfaceConsts.Data,
			    MediaStore.Video.Media.InterfaceConsts.Duration
			};

			// Newest recordings come first.
			var mediaSortOrder = $"{MediaStore.Video.VideoColumns.DateTaken} DESC";

			var videos = new List<object>();

			using ICursor? cursor = Context!.ContentResolver!.Query(uri, projection, null, null, mediaSortOrder);

			if (cursor != null)
			{
			    while (cursor.MoveToNext())
			    {
			        var durationMs = cursor.GetString(MediaStore.Video.Media.InterfaceConsts.Duration);
			        // A missing or non-numeric duration becomes 0 and shows as 00:00. For example,
			        // 95000 ms gives 01:35; hours are dropped, so 3725000 ms shows 02:05.
			        if (!int.TryParse(durationMs, out var ms))
			        {
			            ms = 0;
			        }

			        var duration = TimeSpan.FromMilliseconds(ms);
			        durationMs = duration.ToString(@"mm\:ss");

			        var video = new VideoMediaStore
			        {
			            Id = cursor.GetLong(MediaStore.Video.Media.InterfaceConsts.Id),
			            Path = cursor.GetString(MediaStore.Video.Media.InterfaceConsts.Data),
			            Duration = durationMs
			        };

			        // Rows whose file path no longer exists on disk are skipped.
			        if (File.Exists(video.Path))
			        {
			            videos.Add(video);
			        }
			    }
			}

			return videos;
		}

		private Task SetVideoAsync(VideoMediaStore videoMediaStore, CancellationToken cancellationToken = default)
		{
			return SetVideoAsync(videoMediaStore.Path, cancellationToken);
		}

		private async Task SetVideoAsync(string path, CancellationToken defaultCancellationToken = default)
		{
			// With no caller token, the activity's ActivityStoppedCancellationTokenSource token is
			// used.
			var cancellationToken = defaultCancellationToken == CancellationToken.None
				? PostCardActivity.ActivityStoppedCancellationTokenSource.Token
				: defaultCancellationToken;
			ViewModel!.Parent.IsLoading = true;
			try
			{
				// The source is copied into the fixed temporary file, and the copy, not the
				// gallery original, is sent to trimming.
				var resultPath = GetTemporyVideoPath();
				await using (var outputFile = File.OpenWrite(resultPath))
				{
					await using (var inputFile = File.OpenRead(path))
					{
						await inputFile.CopyToAsync(outputFile, cancellationToken);
					}
				}

				// A cancellation that arrives after the copy finishes still skips trimming.
				cancellationToken.ThrowIfCancellationRequested();
				VideoTrimPicker!.Pick(resultPath);
			} catch (OperationCanceledException)
			{
				// No logs here
			}
			catch (IOException)
			{
				// No logs here
			}

			// Reached on success and after the two caught exceptions; any other exception skips
			// this reset.
			ViewModel!.Parent.IsLoading = false;
		}

		private string GetTemporyVideoPath()
		{
			// Always the same MyDocuments/tmp.mp4. An existing file is deleted because
			// File.OpenWrite does not truncate, so a shorter new video would otherwise keep
			// trailing bytes from the old one.
			var defaultPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments)!,	"tmp.mp4");
			if (File.Exists(defaultPath))
				File.Delete(defaultPath);
			return defaultPath;
		}

		private void OpenVideoMenu()
		{
			// A new menu instance is built on each open with the current localized labels.
			_videoMenu = MenuBottomSheetDialogFragment.Instantiate(Context!, nameof(MenuBottomSheetDialogFragment), VideoMenuItemViewModels);
			_videoMenu.Show(ChildFragmentManager, nameof(MenuBottomSheetDialogFragment));
		}


		/// <summary>
		/// Built fresh on each access, so the labels follow LocalizedModel.
		/// </summary>
		public List<MenuItemViewModel> VideoMenuItemViewModels => new List<MenuItemViewModel>
		{
			new()
			{
				Id = (int)MenuItem.CameraVideo,
				Label = LocalizedModel.TakeVideo
			},
			new()
			{
				Id = (int)MenuItem.LibraryVideo,
				Label = LocalizedModel.LibraryVideo
			}
		};


		public void OnMenuBottomSheetDialogItemClick(int id)
		{
			switch ((MenuItem)id)
			{
				case MenuItem.CameraVideo:
					// Without camera permission the camera is not opened. The permission request
					// is made instead, and its result only reloads the grid, so the user has to
					// choose the entry again.
					var hasCameraPermission = AndroidX.Core.Content.ContextCompat.CheckSelfPermission(Activity!, Manifest.Permission.Camera);
					if (hasCameraPermission == Permission.Granted)
					{
						// The camera picker is given a file URI for the cleared temporary path.
						var fileTemp = GetTemporyVideoPath();
						Uri uri = Uri.FromFile(new Java.IO.File(fileTemp));
						VideoCameraPicker.Pick(uri);
					}
					else
					{
						RequestCameraPermission();
					}
					break;
				case MenuItem.LibraryVideo:
					// Opens the system photo picker limited to videos; the chosen Uri is handled
					// by the Uri case in ActivityResultReceived.
					ActivityMediaResultLauncher!.Launch(new AndroidX.Activity.Result.PickVisualMediaRequest.Builder()
						.SetMediaType(AndroidX.Activity.Result.Contract.ActivityResultContracts.PickVisualMedia.VideoOnly.Instance)
						.Build()
					);
					break;
			}
		   
		}

		/// <summary>
		/// Created on first access with this fragment as its component wrapper, so subscribing,
		/// result dispatch and unsubscribing all use the same instance.
		/// </summary>
		protected VideoPickerSupport VideoPicker => _videoPicker ??= new VideoPickerSupport((FragmentComponentWrapper)this);

		
		private void ConfigureVideoPicker()
		{
			VideoPicker.Picked += VideoPickerOnPicked;
			VideoPicker.Canceled += VideoPickerOnCanceled;
		}
		
		private void VideoPickerOnCanceled(object? sender1, EventArgs eventArgs)
		{
			
		}
		
		/// <summary>
		/// Copies the content at uri into the temporary file through the content resolver and
		/// returns that path. If the resolver gives no stream, the partial file is deleted and null
		/// is returned so callers skip trimming. The loading flag is cleared in every case.
		/// </summary>
		private async Task<string?> VideoPickedAsync(Uri uri)
		{
			var cancellationToken = _activityStoppedCancellationTokenSource.Token;

			var resultPath = string.Empty;
			try
			{
				resultPath = GetTemporyVideoPath();

				await using (var outputFile = File.OpenWrite(resultPath))
				{
					await using (var inputFile = Context!.ContentResolver!.OpenInputStream(uri))
					{
						ArgumentNullException.ThrowIfNull(inputFile, nameof(inputFile));
						await inputFile.CopyToAsync(outputFile, cancellationToken);
					}
				}

				cancellationToken.ThrowIfCancellationRequested();

			}
			catch (ArgumentNullException)
			{
				// No logs
				if (!string.IsNullOrWhiteSpace(resultPath) && File.Exists(resultPath))
				{
					File.Delete(resultPath);
				}
				return null;
			}
			catch (OperationCanceledException)
			{
				if (!string.IsNullOrWhiteSpace(resultPath) && File.Exists(resultPath))
				{
					File.Delete(resultPath);
				}
			}
			finally
			{
				ViewModel!.Parent.IsLoading = false;
			}
			return resultPath;

		}

		/// <summary>
		/// A result from the legacy video picker is handled the same way as a photo-picker Uri.
		/// </summary>
		private async void VideoPickerOnPicked(object? sender1, PickerEventArgs<Uri?> pickerEventArgs)
		{
			var path =await VideoPickedAsync(pickerEventArgs.Data!);
			if (path != null)
				VideoTrimPicker.Pick(path);
		}

		protected VideoCameraPicker VideoCameraPicker => _videoCameraPicker ??= new VideoCameraPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.FragmentComponentWrapper)this);

		private void ConfigureVideoCameraPicker()
		{
			VideoCameraPicker.Picked += VideoCameraPickerOnPicked;
			VideoCameraPicker.Canceled += VideoCameraPickerOnCanceled;
		}

		private void VideoCameraPickerOnCanceled(object? sender1, EventArgs eventArgs)
		{
			
		}

		/// <summary>
		/// The camera result's Uri path goes straight to trimming, without a copy.
		/// </summary>
		private void VideoCameraPickerOnPicked(object? sender1, PickerEventArgs<Uri?> pickerEventArgs)
		{
			VideoTrimPicker.Pick(pickerEventArgs.Data!.Path!);
		}

		protected VideoTrimPicker VideoTrimPicker => _videoTrimPicker ??= new VideoTrimPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.FragmentComponentWrapper)this);

		private void ConfigureVideoTrimPicker()
		{
			VideoTrimPicker.Picked += VideoTrimPickerOnPicked;
			VideoTrimPicker.Canceled += VideoTrimPickerOnCanceled;
		}

		private void VideoTrimPickerOnCanceled(object? sender1, EventArgs eventArgs)
		{
			Console.WriteLine("");
		}

		/// <summary>
		/// Reads the duration of MyDocuments/tmp2.mp4 with MediaMetadataRetriever, then sends the
		/// whole seconds, that path and a fixed file name to VideoClickCommand.
		/// </summary>
		private async void VideoTrimPickerOnPicked(object? sender1, PickerEventArgs<string> pickerEventArgs)
		{
			ViewModel!.Parent.IsLoading = true;
			var cancellationToken = PostCardActivity.ActivityStoppedCancellationTokenSource.Token;

			string? resultPath = null;
			TimeSpan span = new TimeSpan();
			try
			{
				resultPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments)!, "tmp2.mp4");

				var metaDataRetriever = new MediaMetadataRetriever();
				string? metadata;
				try
				{
					await metaDataRetriever.SetDataSourceAsync(Context, Uri.Parse(resultPath));
					cancellationToken.ThrowIfCancellationRequested();
					metadata = metaDataRetriever.ExtractMetadata(MetadataKey.Duration);
				}
				finally
				{
					// Released in finally so the native retriever is freed even when reading fails
					// or is cancelled.
					metaDataRetriever.Release();
				}
				// The duration metadata is in milliseconds. For example, "12500" gives 12.5 s,
				// which is passed on as 12 because the int cast truncates TotalSeconds.
				span = TimeSpan.FromMilliseconds(double.Parse(metadata!));

			}
			catch (OperationCanceledException)
			{
				if (!string.IsNullOrWhiteSpace(resultPath) && File.Exists(resultPath))
				{
					File.Delete(resultPath);
				}
				return;
			}
			catch (Exception)
			{
				// Any other failure, including missing or unparsable duration metadata, ends here
				// without notifying the view model.
				return;
			}
			finally
			{
				ViewModel!.Parent.IsLoading = false;
			}


			// Subscribe is what runs the command, because a ReactiveUI Execute observable does
			// nothing until it is subscribed.
			ViewModel!.VideoClickCommand.Execute(new Tuple<int, string, string>((int)span.TotalSeconds, resultPath, "trimmedVideo.mov")).Subscribe();

			// Rebuilds the options menu, posted to the UI thread.
			Activity!.RunOnUiThread(() => Activity!.InvalidateOptionsMenu());
		}

	}
}
