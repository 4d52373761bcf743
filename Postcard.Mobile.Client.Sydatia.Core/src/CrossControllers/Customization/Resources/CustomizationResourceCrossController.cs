/*
 * Drives a screen that lists downloadable image resources, grouped in subjects, and places a
 * chosen one on a card inside a photo editor. Loading first shows the pack cached in the documents
 * folder. When online, it asks the resource service for the current version, and it downloads,
 * moves and re-reads the package only when that version's filename differs from the cached one;
 * the version is saved only after these steps succeed. When offline, it waits for the connectivity
 * event and then retries. Picking an item copies its image into the card folder and pushes a
 * transform that replaces any earlier one, with UI work sent through the dispatcher. Subclasses
 * supply the cache, the service, the names and the transform type.
 */
using AsyncAwaitBestPractices;
using AutoMapper;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Flurl;
using Newtonsoft.Json;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources;
using System.Drawing;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization.Resources
{
	/// <summary>
	/// Acts as the view model's delegate and as the delegate of draw-image transforms, so that
	/// touches on a placed image come back here.
	/// </summary>
	public abstract class CustomizationResourceCrossController<TViewModel, TResourceSubject, TResourceItem> : BaseCrossController<TViewModel>, ICustomizationResourceViewModelDelegate, IDrawTransformDelegate
		where TViewModel : CustomizationResourceViewModel<TResourceSubject, TResourceItem>
		where TResourceSubject : ResourceSubject<TResourceItem>
		where TResourceItem : ResourceItem
	{
		public CustomizationResourceCrossController(
			ICardFolderService cardFolderService,
			IClientAppSettings appSettings,
			IDispatcherHelper dispatcherHelper,
			IConnectivityService connectivityService,
			IMapper mapper,
			ICrashTrackerService crashes)
		{
			CardFolderService = cardFolderService;
			ClientAppSettings = appSettings;
			DispatcherHelper = dispatcherHelper;
			ConnectivityService = connectivityService;
			Mapper = mapper;
			Crashes = crashes;
			// This calls the abstract GetResourceService from the base constructor, so a subclass
			// override runs before the subclass constructor body and cannot rely on fields that
			// body sets.
			ResourceService = GetResourceService();
		}

		/// <summary>
		/// The delegate is held weakly so the controller does not keep the view alive; the getter
		/// returns null once the target is collected or if no delegate was ever set.
		/// </summary>
		private WeakReference<ICustomizationResourceCrossControllerDelegate>? _weakDelegate;
		public ICustomizationResourceCrossControllerDelegate? Delegate {
			get {
				ICustomizationResourceCrossControllerDelegate? c = null;
				_weakDelegate?.TryGetTarget(out c);
				return c;
			}

			set
			{
				// Assigning null still creates a weak reference whose target is null, so the
				// getter then returns null.
				_weakDelegate = new WeakReference<ICustomizationResourceCrossControllerDelegate>(value);
			}
		}

		public abstract Type TypeOfTransform();
		public abstract IResourceService GetResourceService();
		public abstract ResourceVersion? GetVersionFromCache();
		public abstract void SaveVersionToCache(ResourceVersion resourceVersion);
		public abstract void DeleteCacheVersion();

		/// <summary>
		/// Pairs a name with a function that builds a new viewable transform each time it is
		/// called.
		/// </summary>
		public class TransformFactory
		{
			public TransformFactory(string name, Func<IViewableTransform> factory)
			{
				Name = name;
				Factory = factory;
			}

			public string Name { get; }
			public Func<IViewableTransform> Factory { get; }
		}

		#region Abstracts
		/// <summary>
		/// Name of the resource folder, used both under the delegate's extract directory and under
		/// MyDocuments.
		/// </summary>
		public abstract string ResourceDocumentName { get; }
		/// <summary>
		/// Base name of the JSON file inside that folder; ".json" is appended when it is read.
		/// </summary>
		public abstract string ResourceJsonName { get; }
		/// <summary>
		/// Base name of the PNG written into the card folder on each pick, so every pick overwrites
		/// the same file.
		/// </summary>
		public abstract string ResourceItemFileName { get; }
		/// <summary>
		/// Passed to every PushTransform call for the resource item.
		/// </summary>
		public abstract bool IsEditableTransform { get; }
		#endregion

		#region Properties
		private ICrashTrackerService Crashes { get; }
		private ICardFolderService CardFolderService { get; }
		private IResourceService ResourceService { get; }
		protected IClientAppSettings ClientAppSettings { get; }
		private IDispatcherHelper DispatcherHelper { get; }
		private IConnectivityService ConnectivityService { get; }
		protected IMapper Mapper { get; }

		/// <summary>
		/// Must be set before ConfigurePhotoEditorView, which builds the editor thumbnail from it.
		/// </summary>
		public CustomizationImagesDataSource DataSource { get; set; } = null!;
		private IPhotoEditorView PhotoEditorView { get; set; } = null!;
		public IViewableTransform? ResourceItemTransform { get; set; }
		/// <summary>
		/// Set to MyDocuments at the start of each load and copied into every item's BaseUrl on
		/// refresh.
		/// </summary>
		private string ResourceBaseUrl { get; set; } = null!;
		private bool _resourceRefreshFailed;
		#endregion

		#region Override properties
		public override TViewModel ViewModel
		{
			get => base.ViewModel;
			set
			{
				// Assigning null only detaches the old view model's delegate and leaves
				// base.ViewModel unchanged.
				if (base.ViewModel == value) return;

				if (base.ViewModel != null)
					base.ViewModel.Delegate = null;

				if (value == null) return;

				base.ViewModel = value;
				base.ViewModel.Delegate = this;
			}
		}
		#endregion

		#region Func
		#region Private
		/// <summary>
		/// Directory.Move fails when the destination exists, so any earlier copy in MyDocuments is
		/// deleted first; the delegate then receives the new location.
		/// </summary>
		private void UnzipResources()
		{
			var path = Delegate.ExtractResourceDirectoryPath.AppendPathSegment(ResourceDocumentName);
			var pathToMove = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).AppendPathSegment(ResourceDocumentName);

			if (Directory.Exists(pathToMove))
			{
				Directory.Delete(pathToMove, true);
			}

			Directory.Move(path, pathToMove);
			Delegate.DidResourceUnzippedAtPath(pathToMove);
		}

		private async Task GetResourceDocumentAsync(CancellationToken cancellationToken = default)
		{
			ResourceBaseUrl = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

			var cachedResourceyVersion = GetVersionFromCache();

			if (cachedResourceyVersion != null)
			{
				// Fills the list from the cached pack before any network check, so content appears
				// even offline.
				await RefreshResourceAsync();
			}

			// Removing the handler first keeps it attached at most once, since every offline
			// attempt adds it again.
			ConnectivityService.ConnectivityChanged -= ConnectivityService_ConnectivityChanged;

			if (!ConnectivityService.CheckConnectivity())
			{
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					// The flag tells the delegate whether cached content is already shown.
					Delegate.OnNoInternetConnection(cachedResourceyVersion != null);
				});

				ConnectivityService.ConnectivityChanged += ConnectivityService_ConnectivityChanged;
				return;
			}

			ViewModel.IsLoading = true;

			ResourceVersion? resourceVersion = null;

			try
			{
				// An incompatible version triggers an update prompt and a server error reports the
				// resource as unavailable. Cancellation leaves resourceVersion null, and the null
				// check below then ends the load quietly.
				resourceVersion = await ResourceService.GetVersionAsync(cancellationToken);
			}
			catch (ResourcesNotCompatibleVersionException)
			{
				ViewModel.IsLoading = false;
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnShouldUpdateAppVersionUncompatibleResourceDocumentVersion);
				return;
			}
            catch (TaskCanceledException)
            {
                ViewModel.IsLoading = false;
            }
            catch (ServerErrorException)
			{
				ViewModel.IsLoading = false;
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
				return;
			}


			if (resourceVersion == null)
			{
				ViewModel.IsLoading = false;
				return;
			}

			// Example: cached "a.zip" and server "b.zip" download; equal names skip straight to
			// clearing the loading flag. With no cache the comparison is against null, so any
			// filename downloads.
			if (resourceVersion.Filename != cachedResourceyVersion?.Filename)
			{
				Delegate.OnClearTmpDirectory();

				try
				{
					cancellationToken.ThrowIfCancellationRequested();
					var resourceDirectoryUrl = Delegate.ExtractResourceDirectoryPath.AppendPathSegment(ResourceDocumentName);
					await ResourceService.DownloadAsync(resourceVersion.Filename, resourceDirectoryUrl, cancellationToken);
					// Order matters: the package is extracted and moved, then refresh reads the
					// moved JSON. The version is saved last, so a failed attempt is retried on the
					// next load.
					UnzipResources();
					await RefreshResourceAsync();
					if (!_resourceRefreshFailed)
						SaveVersionToCache(resourceVersion);
				}
				catch (Exception ex)
					when (ex is ArgumentNullException
						|| ex is NotSupportedException
						|| ex is IOException
						|| ex is ArgumentException
                        || ex is OperationCanceledException
						|| ex is ServerErrorException
						)
				{
					// These known failures are logged and swallowed, leaving the cached version
					// unchanged; any other exception is logged and rethrown to
					// OnGetResourceDocumentAsync.
					Crashes.TrackError(
						ex,
						new Dictionary<string, string>
						{
							{ "Exception catched", $"Exception catched in {nameof(CustomizationResourceCrossController<TViewModel, TResourceSubject, TResourceItem>)}" },
						});

					ViewModel.IsLoading = false;
				}
				catch (Exception ex)
				{
					Crashes.TrackError(
						ex,
						new Dictionary<string, string>
						{
							{ "Exception not handled", $"Exception not handled in {nameof(CustomizationResourceCrossController<TViewModel, TResourceSubject, TResourceItem>)}" },
						});

					ViewModel.IsLoading = false;
					throw;
				}
			}

			ViewModel.IsLoading = false;
		}

		private void ConnectivityService_ConnectivityChanged(object? sender, Microsoft.Maui.Networking.ConnectivityChangedEventArgs e)
		{
			if (e.NetworkAccess == Microsoft.Maui.Networking.NetworkAccess.Internet)
			{
				// The returned task is discarded, so nothing waits for this retry.
				_ = OnGetResourceDocumentAsync();
			}
		}

		/// <summary>
		/// Rebuilds ResourceSubjects from the JSON in MyDocuments and points every item at
		/// ResourceBaseUrl.
		/// </summary>
		private async Task RefreshResourceAsync()
		{
			var resourceDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).AppendPathSegment(ResourceDocumentName);
			resourceDocumentPath = resourceDocumentPath.AppendPathSegment($"{ResourceJsonName}.json");

			string? resourceJson = null;
			_resourceRefreshFailed = false;

			try
			{
				resourceJson = await File.ReadAllTextAsync(resourceDocumentPath);
			}
			catch (FileNotFoundException ex)
			{
				Crashes.TrackError(ex);
				_resourceRefreshFailed = true;
				ViewModel.IsLoading = false;
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
				// A missing file means the cached version names a package that is not on disk;
				// clearing it makes the next filename comparison see null and download again.
				DeleteCacheVersion();
				return;
			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
				_resourceRefreshFailed = true;
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
				return;
			}
			// An empty file leaves the current list untouched.
			if (string.IsNullOrEmpty(resourceJson)) return;

			var resourceDocumentBindingModel = JsonConvert.DeserializeObject<ResourceDocumentBindingModel>(resourceJson)!;
			var resourceDocument = Mapper.Map<ResourceDocument<TResourceSubject, TResourceItem>>(resourceDocumentBindingModel);
			var subjects = resourceDocument.Subjects;

			foreach (var subject in subjects)
			{
				foreach (ResourceItem resourceItem in subject.Items)
				{
					resourceItem.BaseUrl = ResourceBaseUrl;
				}
			}

			// The current first subject stays at the head and the document's subjects follow; for
			// example, [I, A, B] plus a document with [C, D] gives [I, C, D].
			var instructionSubject = ViewModel.ResourceSubjects?.FirstOrDefault();
			var newResourceSubjects = new List<TResourceSubject>() { instructionSubject! };
			newResourceSubjects.AddRange(subjects);
				
			ViewModel.ResourceSubjects = newResourceSubjects;

			DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnRefreshResources);
		}

		public async Task PickResourceAsync(int row, int section, CancellationToken cancellationToken = default)
		{
			var resourceItem = ViewModel.GetItem(section, row);

			// An item without an image removes the current transform without adding one.
			if (string.IsNullOrWhiteSpace(resourceItem.Image))
			{
				DrawResource(null);
				return;
			}

			var imageSource = Delegate.GetResourceImageSource(resourceItem);

			if (imageSource is null)
			{
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnNoImageSource);
				return;
			}

			var cardFolderPath = await CardFolderService.GetCardFolderForCardAsync(ViewModel.CardId, cancellationToken);
			if (string.IsNullOrEmpty(cardFolderPath))
			{
				// The copied image needs an existing card folder, so a missing one stops the pick
				// with an exception to the caller.
				throw new NullReferenceException($"Save {ResourceItemFileName}: The folder of the card doesn't exists.");
			}

			// For a ResourceItemFileName of "X", the path is "<card folder>/X.png".
			var resourcePath = cardFolderPath + "/" + $"{ResourceItemFileName}.png";

			try
			{
				await Delegate.SaveResourceItemAtPathAsync(resourcePath, imageSource);
			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
                return;
			}

			// The editor draws from the copy in the card folder, not from the pack image.
			var resourcePathImageSource = Delegate.GetResourcePathImageSource(resourcePath);
			var resourceTransform = Delegate.GetTransformToDrawImage(resourcePathImageSource);

			DrawResource(resourceTransform);
		}

		public void ConfigurePhotoEditorView()
		{
			// Runs only once; if Delegate was null, a later call can still configure the view.
			if (PhotoEditorView != null)
			{
				// already configured
				return;
			}

			if (Delegate == null)
			{
				// no window where add photo editor view
				return;
			}

			PhotoEditorView = Delegate.GetPhotoEditorView();
			Size viewSize = Delegate.GetPhotoEditorViewSize();
			IBitmap bitmap = DataSource.CreateThumbnail(viewSize, TypeOfTransform());
			IImageSource imageSource = Delegate.GetImageSource(bitmap);

			PhotoEditorView.ImageSource = imageSource;
			// The crop-rotate transform is pushed before the item transform, so an item chosen
			// earlier is shown again on top of it.
			PhotoEditorView.PushTransform(new CropRotateTransform(), false);

			// if the resourceItem was created
			if (ResourceItemTransform != null)
			{
				SetDrawImageTransformDelegateOrNot(ResourceItemTransform);
				PhotoEditorView.PushTransform(ResourceItemTransform, IsEditableTransform);
			}
		}

		private void DrawResource(IViewableTransform? transformToAdd)
		{
			// Both steps are queued on the UI thread, with removal queued before addition, so that
			// at most one item transform is kept in ResourceItemTransform.
			var photoEditorView = Delegate.GetPhotoEditorView();

			if (ResourceItemTransform != null)
			{
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					photoEditorView.RemoveTransform(ResourceItemTransform);
					ResourceItemTransform = null;
				});
			}

			if (transformToAdd != null)
			{
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					photoEditorView.PushTransform(transformToAdd, IsEditableTransform);

					SetDrawImageTransformDelegateOrNot(transformToAdd);
					ResourceItemTransform = transformToAdd;
				});
			}
		}

		private void SetDrawImageTransformDelegateOrNot(IViewableTransform viewableTransform)
		{
			// Only image transforms take a delegate, so only they report touches to
			// DidDrawerGetTouch.
			if (viewableTransform is DrawImageTransform drawImageTransform)
			{
				drawImageTransform.Delegate = this;
			}
		}
		#endregion

		#region IViewControllerDelegate
		public async Task OnGetResourceDocumentAsync(CancellationToken cancellationToken = default)
		{
			// Logs any failure that escapes the load, including rethrown ones, and reports the
			// resource as unavailable instead of propagating it.
			try
			{
				await GetResourceDocumentAsync(cancellationToken);
			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
			}
		}

		public void OnSaveClick()
		{
			// Passes the current transform, which is null when no image is placed.
			DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.SaveClick(ResourceItemTransform));
		}

		public void OnCloseClick()
		{
			DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.CloseClick());
		}

		public void OnDeleteClick(DrawImageTransform drawImageTransform)
		{
			// When the argument is null, the current item transform is removed instead; either
			// way, the stored transform is cleared.
			if ((drawImageTransform ?? ResourceItemTransform) is IViewableTransform transformToDelete)
			{
				PhotoEditorView.RemoveTransform(transformToDelete);
			}

			ResourceItemTransform = null;
		}
		#endregion

		#region IDrawTransformDelegate
		public void DidDrawerGetTouch(DrawTransform transform)
		{
			// Touches on other draw transforms are ignored.
			if (transform is DrawImageTransform drawImageTransform)
			{
				DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.DidDrawerGetTouch(drawImageTransform));
			}
		}
		#endregion
		#endregion
	}
}
