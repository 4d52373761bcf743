/*
 * Shared base for customization screens that download a resource pack, cache its version, and let
 * the user place one chosen item as a transform on a photo editor. OnGetResourceDocumentAsync
 * drives the loading. It shows the cached JSON document when a version is cached. Offline, it
 * waits for connectivity. Otherwise it asks the server for the current version and, when the
 * filename changed, downloads it, moves it into Documents, reloads the document and stores the new
 * version. Subclasses supply the resource service, the cache accessors, the names used to build
 * paths, and whether placed transforms are editable. PickResourceAsync copies a chosen item's
 * image into the card folder and swaps it in as ResourceItemTransform. Both the view model and any
 * DrawImageTransform use this controller as their delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using AutoMapper;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Flurl;
using Newtonsoft.Json;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Core.DataSource.Customization;
using Postcard.Mobile.Client.Core.Delegate.Customization.Resources;
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Customization.Resources;

namespace Postcard.Mobile.Client.Core.CrossControllers.Customization.Resources
{
    public abstract class CustomizationResourceCrossController<TViewModel, TResourceSubject, TResourceItem> :
        BaseCrossController<TViewModel>, ICustomizationResourceViewModelDelegate, IDrawTransformDelegate
        where TViewModel : CustomizationResourceViewModel<TResourceSubject, TResourceItem>
        where TResourceSubject : ResourceSubject<TResourceItem>
        where TResourceItem : ResourceItem
    {
        /// <summary>
        /// Pairs a display name with a factory that produces an IViewableTransform on each
        /// invocation.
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

        private WeakReference<ICustomizationResourceCrossControllerDelegate> _weakDelegate;
        
        public ICustomizationResourceCrossControllerDelegate Delegate
        {
            get
            {
                ICustomizationResourceCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new WeakReference<ICustomizationResourceCrossControllerDelegate>(value);
        }

        public override TViewModel ViewModel
        {
            get => base.ViewModel;
            // The old view model is detached first so it stops calling back here. A null value
            // also clears base.ViewModel.
            set
            {
                if (ViewModel == value)
                {
                    return;
                }

                if (ViewModel != null)
                {
                    ViewModel.Delegate = null;
                }

                if (value == null)
                {
                    base.ViewModel = null;
                    return;
                }
            
                base.ViewModel = value;
                ViewModel.Delegate = this;
            }
        }
        
        private ICrashTrackerService Crashes { get; }
        private ICardFolderService CardFolderService { get; }
        private IResourceService ResourceService { get; }
        protected IClientAppSettings ClientAppSettings { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IConnectivityService ConnectivityService { get; }
        protected IMapper Mapper { get; }
        
        public CustomizationImagesDataSource DataSource { get; set; }
        
        /// <summary>
        /// Fetched from the delegate on the first ConfigurePhotoEditorView call. OnDeleteClick uses
        /// it directly, so configuration has to happen first.
        /// </summary>
        private IPhotoEditorView PhotoEditorView { get; set; }
        /// <summary>
        /// The single item transform currently placed on the editor. DrawResource replaces it and
        /// OnDeleteClick clears it.
        /// </summary>
        public IViewableTransform ResourceItemTransform { get; set; }

        /// <summary>
        /// Set to the Documents folder at the start of each GetResourceDocumentAsync call, and
        /// stamped onto every item by RefreshResourceAsync.
        /// </summary>
        private string ResourceBaseUrl { get; set; }
        
        public abstract Type TypeOfTransform();
        public abstract IResourceService GetResourceService();
        public abstract ResourceVersion GetVersionFromCache();
        public abstract void SaveVersionToCache(ResourceVersion resourceVersion);
        public abstract void DeleteCacheVersion();
        
        public abstract string ResourceDocumentName { get; }
        public abstract string ResourceJsonName { get; }
        public abstract string ResourceItemFileName { get; }
        public abstract bool IsEditableTransform { get; }

        public CustomizationResourceCrossController(ICardFolderService cardFolderService,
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
            // Calling an abstract member from the base constructor runs the subclass override
            // before the subclass constructor body. The override therefore cannot rely on fields
            // the subclass constructor sets.
            ResourceService = GetResourceService();
        }

        /// <summary>
        /// Replaces Documents/ResourceDocumentName with the freshly downloaded directory. An
        /// existing copy is deleted recursively first because Directory.Move fails when the
        /// destination already exists.
        /// </summary>
        private void UnzipResources()
        {
            var sourcePath = Delegate.ExtractResourceDirectoryPath.AppendPathSegment(ResourceDocumentName);
            var targetPath = Environment
                .GetFolderPath(Environment.SpecialFolder.MyDocuments)
                .AppendPathSegment(ResourceDocumentName);

            if (Directory.Exists(targetPath))
            {
                Directory.Delete(targetPath, true);
            }
            
            Directory.Move(sourcePath, targetPath);
            Delegate.DidResourceUnzippedAtPath(targetPath);
        }

        private async Task GetResourceDocumentAsync(CancellationToken cancellationToken = default)
        {
            ResourceBaseUrl = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var cachedResourceyVersion = GetVersionFromCache();
            
            // With a cached version, the installed JSON is shown first, so content is available
            // before, or without, a network round trip.
            if (cachedResourceyVersion != null)
            {
                // Refresh cached resource document
                await RefreshResourceAsync();
            }
            
            // Unsubscribing before the check means repeated offline calls never register the
            // handler more than once.
            ConnectivityService.ConnectivityChanged -= ConnectivityService_ConnectivityChanged;
            
            // Check if any internet connection is available
            if (!ConnectivityService.CheckConnectivity())
            {
                // The flag tells the delegate whether cached content is already on screen.
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.OnNoInternetConnection(cachedResourceyVersion != null));

                // Register connectivity change receiver in order to refresh stickers if any connectivity is
                // available.
                ConnectivityService.ConnectivityChanged += ConnectivityService_ConnectivityChanged;
                
                return;
            }

            ViewModel.IsLoading = true;
            ResourceVersion resourceVersion;
            
            // The three expected failures reset IsLoading and return. Any other exception
            // propagates to OnGetResourceDocumentAsync, which reports it.
            try
            {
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
                return;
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

            // Downloads only when the server filename differs from the cached one. Without a cache
            // the right side is null, so any non-null server filename triggers a download. For
            // example, cached "a" and server "b" downloads, while "a" and "a" skips.
            if (resourceVersion.Filename != cachedResourceyVersion?.Filename)
            {
                Delegate.OnClearTmpDirectory();
                
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    
                    // The download target is the same path that UnzipResources later moves from.
                    await ResourceService.DownloadAsync(resourceVersion.Filename, Delegate.ExtractResourceDirectoryPath.AppendPathSegment(ResourceDocumentName), cancellationToken);
                    UnzipResources();
                    
                    await RefreshResourceAsync();
                    // Reached only if download, move and refresh complete without throwing. An
                    // exception earlier in the try leaves the old cached version, so the next call
                    // compares filenames and downloads again.
                    SaveVersionToCache(resourceVersion);
                }
                catch (Exception e)
                {
                    // The listed types are reported and swallowed, and any other type is reported
                    // and rethrown. TaskCanceledException derives from OperationCanceledException,
                    // so cancellation falls into the swallowed group.
                    switch (e)
                    {
                        case ArgumentNullException _:
                        case NotSupportedException _:
                        case IOException _:
                        case ArgumentException _:
                        case OperationCanceledException _:
                        case ServerErrorException _:
                            Crashes.TrackError(e, new Dictionary<string, string>{{ "Exception catched", "Exception catched in CustomizationResourceCrossController" }});
                            ViewModel.IsLoading = false;
                            break;
                        default:
                            Crashes.TrackError(e, new Dictionary<string, string>{{ "Exception not handled", "Exception not handled in CustomizationResourceCrossController" }});
                            ViewModel.IsLoading = false;
                            throw;
                    }
                }
            }
            
            ViewModel.IsLoading = false;
        }

        /// <summary>
        /// Only a change to full Internet access retries. The retry runs fire-and-forget with no
        /// cancellation token and unsubscribes this handler again as it starts.
        /// </summary>
        private void ConnectivityService_ConnectivityChanged(object sender, Microsoft.Maui.Networking.ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == Microsoft.Maui.Networking.NetworkAccess.Internet)
            {
                GetResourceDocumentAsync().SafeFireAndForget();
            }
        }

        /// <summary>
        /// Reads Documents/ResourceDocumentName/ResourceJsonName.json, maps it to subjects, points
        /// every item at ResourceBaseUrl and replaces the view model's subjects.
        /// </summary>
        private async Task RefreshResourceAsync()
        { 
            string fileContent;

            try
            {
                var path = Environment
                    .GetFolderPath(Environment.SpecialFolder.MyDocuments)
                    .AppendPathSegment(ResourceDocumentName)
                    .AppendPathSegment(ResourceJsonName + ".json");
                
                fileContent = await File.ReadAllTextAsync(path);
            }
            catch (FileNotFoundException e)
            {
                // A missing file means the cached version has no content on disk. Deleting it lets
                // the next GetResourceDocumentAsync see no cache and download again.
                Crashes.TrackError(e);
                ViewModel.IsLoading = false;
                DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
                DeleteCacheVersion();
                return;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
                return;
            }

            // An empty file leaves the subjects unchanged and sends no refresh.
            if (string.IsNullOrEmpty(fileContent))
            {
                return;
            }
            
            var resourceDocumentBindingModel = JsonConvert.DeserializeObject<ResourceDocumentBindingModel>(fileContent);
            var subjects = Mapper.Map<ResourceDocument<TResourceSubject, TResourceItem>>(resourceDocumentBindingModel).Subjects;

            foreach (var subject in subjects)
            {
                foreach (var item in subject.Items)
                {
                    item.BaseUrl = ResourceBaseUrl;
                }
            }
            
            // Keeps the current first subject and appends the document's subjects. For example,
            // [A, old1, old2] with new [n1, n2] becomes [A, n1, n2]. When the list is empty,
            // FirstOrDefault puts null at index 0.
            var newResources = new List<TResourceSubject>
            {
                ViewModel.ResourceSubjects.FirstOrDefault()
            };
            newResources.AddRange(subjects);
            ViewModel.ResourceSubjects = newResources;

            DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnRefreshResources);
        }
        
        /// <summary>
        /// An item with a blank Image only removes the current transform. Otherwise the image is
        /// saved into the card folder, reloaded from that file, and drawn as the new transform.
        /// </summary>
        public async Task PickResourceAsync(int row, int section, CancellationToken cancellationToken = default)
        {
            var item = ViewModel.GetItem(section, row);

            if (string.IsNullOrWhiteSpace(item.Image))
            {
                DrawResource(null);
                return;
            }

            var imageSource = Delegate.GetResourceImageSource(item);

            if (imageSource == null)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnNoImageSource);
                return;
            }

            var cardFolderPath = await CardFolderService.GetCardFolderForCardAsync(ViewModel.CardId, cancellationToken);

            if (string.IsNullOrEmpty(cardFolderPath))
            {
                throw new NullReferenceException($"Save {ResourceItemFileName}: The folder of the card doesn't exists.");
            }

            // The filename is fixed per subclass, so picking another item overwrites the previous
            // file for the same card.
            var resourcePath = cardFolderPath + "/" + ResourceItemFileName + ".png";
            
            try
            {
                await Delegate.SaveResourceItemAtPathAsync(resourcePath, imageSource);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
                return;
            }

            var resourcePathImageSource = Delegate.GetResourcePathImageSource(resourcePath);
            var transformToDrawImage = Delegate.GetTransformToDrawImage(resourcePathImageSource);
            
            DrawResource(transformToDrawImage);
        }

        /// <summary>
        /// Runs its setup once and does nothing without a delegate. The editor gets the thumbnail
        /// image, then the default CropRotateTransform, then any ResourceItemTransform already set,
        /// which goes on top.
        /// </summary>
        public void ConfigurePhotoEditorView()
        {
            if (PhotoEditorView != null)
            {
                return;
            }

            if (Delegate == null)
            {
                return;
            }

            PhotoEditorView = Delegate.GetPhotoEditorView();
            var photoEditorViewSize = Delegate.GetPhotoEditorViewSize();
            
            // Create a imageSource.
            var imageThumbnail = DataSource.CreateThumbnail(photoEditorViewSize, TypeOfTransform());
            var imageSource = Delegate.GetImageSource(imageThumbnail);
            PhotoEditorView.ImageSource = imageSource;

            // CropRotateTransform transform is provided by default.
            PhotoEditorView.PushTransform(new CropRotateTransform());

            // Push transform to draw if any found
            if (ResourceItemTransform != null)
            {
                SetDrawImageTransformDelegateOrNot(ResourceItemTransform);
                PhotoEditorView.PushTransform(ResourceItemTransform, IsEditableTransform);
            }
        }
        
        /// <summary>
        /// Removal and push are both queued on the UI dispatcher, removal first.
        /// ResourceItemTransform changes inside the queued actions, so it may still hold the old
        /// transform when this method returns.
        /// </summary>
        private void DrawResource(IViewableTransform transformToAdd)
        {
            var photoEditorView = Delegate.GetPhotoEditorView();
            
            // Remove transform if any added
            if (ResourceItemTransform != null)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    photoEditorView.RemoveTransform(ResourceItemTransform);
                    ResourceItemTransform = null;
                });
            }

            // Draw transform if non null
            if (transformToAdd == null)
            {
                return;
            }
            
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                photoEditorView.PushTransform(transformToAdd, IsEditableTransform);
                SetDrawImageTransformDelegateOrNot(transformToAdd);
                ResourceItemTransform = transformToAdd;
            });
        }

        /// <summary>
        /// Only a DrawImageTransform gets this controller as its delegate, which routes its touches
        /// to DidDrawerGetTouch.
        /// </summary>
        private void SetDrawImageTransformDelegateOrNot(IViewableTransform viewableTransform)
        {
            if (viewableTransform is DrawImageTransform drawImageTransform)
            {
                drawImageTransform.Delegate = this;
            }
        }

        /// <summary>
        /// Entry point for loading. Anything GetResourceDocumentAsync rethrows is reported, and the
        /// delegate is told the resource is unavailable.
        /// </summary>
        public async Task OnGetResourceDocumentAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                await GetResourceDocumentAsync(cancellationToken);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnResourceNotAvailable);
            }
        }

        public void OnSaveClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.SaveClick(ResourceItemTransform));
        }

        public void OnCloseClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.CloseClick());
        }

        public void OnDeleteClick(DrawImageTransform drawImageTransform)
        {
            // Removes the given transform, or the current one when null is passed.
            // ResourceItemTransform is cleared in both cases.
            IViewableTransform transformToDelete = drawImageTransform ?? ResourceItemTransform;

            if (transformToDelete != null)
            {
                PhotoEditorView.RemoveTransform(transformToDelete);
            }

            ResourceItemTransform = null;
        }

        public void DidDrawerGetTouch(DrawTransform transform)
        {
            if (transform is DrawImageTransform drawImageTransform)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.DidDrawerGetTouch(drawImageTransform));
            }
        }
    }
}
