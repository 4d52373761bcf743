/*
 * Backs the video step, where the user picks a video from the gallery or records one with the
 * camera. The view model never touches the device itself: it raises interactions on the
 * main-thread scheduler, and the view must register handlers that check permissions, list videos
 * and open the gallery or camera. Opening either source first asks for the matching permission; if
 * permission is not granted, it executes a denied command that the view can observe instead.
 * Choosing a video hands its data to the parent's delegate and advances the flow to the next step.
 */
using Microsoft.Maui.ApplicationModel;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services;
using ReactiveUI;
using System;
using System.Collections.Generic;

using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Color = System.Drawing.Color;

namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public class PostcardVideoViewModel : BaseChildPostcardViewModel
    {
        /// <summary>
        /// Holds the last gallery permission result seen by the Videos observable. It is null until
        /// the first check, and once it is Denied or Disabled, Videos stops asking for permission.
        /// </summary>
        private PermissionStatus? _lastPermission = null;

        private readonly Interaction<Unit, PermissionStatus> _checkGalleryPermission;
        private readonly Interaction<Unit, PermissionStatus> _checkCameraPermission;

        private readonly Interaction<Unit, IList<object>> _getVideos;
        private readonly IObservable<IList<object>> _videos;

        private readonly Interaction<Unit, Unit> _openGallery;
        private readonly Interaction<Unit, Unit> _openCamera;


        /// <summary>
        /// Both commands only return Unit; they exist so the view can subscribe to their execution
        /// and react to a refused permission.
        /// </summary>
        public ReactiveCommand<Unit, Unit> PermissionCameraDenied;
        public ReactiveCommand<Unit, Unit> PermissionGalleryDenied;

        public PostcardVideoViewModel()
        {
            PermissionGalleryDenied = ReactiveCommand.Create(delegate (Unit _) { return Unit.Default; });
            PermissionCameraDenied = ReactiveCommand.Create(delegate (Unit _) { return Unit.Default; });

            _getVideos = new Interaction<Unit, IList<object>>(RxApp.MainThreadScheduler);

            _openGallery = new Interaction<Unit, Unit>(RxApp.MainThreadScheduler);
            _openCamera = new Interaction<Unit, Unit>(RxApp.MainThreadScheduler);

            _checkGalleryPermission = new Interaction<Unit, PermissionStatus>(RxApp.MainThreadScheduler);
            _checkCameraPermission = new Interaction<Unit, PermissionStatus>(RxApp.MainThreadScheduler);

            _lastPermission = null;

            // FromAsync defers the work, so each subscription to Videos reruns this check and
            // fetch. For example, after a Denied answer, every later subscription returns an empty
            // list at once without asking again.
            _videos = Observable.FromAsync(async cancellationToken =>
            {
                if (_lastPermission == PermissionStatus.Disabled || _lastPermission == PermissionStatus.Denied)
                    return new List<object>();

                var status = _lastPermission = await _checkGalleryPermission.Handle(Unit.Default).GetAwaiter();

                // A disposed subscription stops here, before the videos are requested.
                cancellationToken.ThrowIfCancellationRequested();

                if (status != PermissionStatus.Granted)
                    return new List<object>();

                return await _getVideos.Handle(Unit.Default).GetAwaiter();
            });
        }

        public override Step Step => Step.Video;

        public override string Title => Parent.LocalizedModel.Video;

        /// <summary>
        /// Interaction used to ask for the gallery permissions.
        /// </summary>
        public Interaction<Unit, PermissionStatus> CheckGalleryPermission
            => _checkGalleryPermission;

        /// <summary>
        /// Interaction used to ask for the camera permissions.
        /// </summary>
        public Interaction<Unit, PermissionStatus> CheckCameraPermission
            => _checkCameraPermission;

        /// <summary>
        /// Interaction used to ask the UI for the videos.
        /// </summary>
        public Interaction<Unit, IList<object>> GetVideos
            => _getVideos;

        /// <summary>
        /// Observable returning the videos.
        /// </summary>
        public IObservable<IList<object>> Videos => _videos;

        /// <summary>
        /// Interaction used to ask for the UI to display the gallery user interface.
        /// </summary>
        public Interaction<Unit, Unit> OpenGalleryInteraction
            => _openGallery;

        /// <summary>
        /// Interaction used to ask for the UI to display the camera user interface.
        /// </summary>
        public Interaction<Unit, Unit> OpenCameraInteraction
            => _openCamera;

        /// <summary>
        /// Sets HasVideo before awaiting the delegate, then fires the parent's next-step command
        /// without waiting for it to finish.
        /// </summary>
        public ReactiveCommand<Tuple<int, string, string>, Unit> VideoClickCommand
            => ReactiveCommand.CreateFromTask<Tuple<int, string, string>>(async tuple =>
            {
                Parent.HasVideo = true;
                await Parent?.Delegate.OnVideoChangeAsync(tuple.Item1, tuple.Item2, tuple.Item3);
                Parent.NextStepClickCommand.Execute().Subscribe();
            });

        /// <summary>
        /// Allows you to navigate to the phone's camera.
        /// </summary>
        public ReactiveCommand<Unit, Unit> OpenCamera
            => ReactiveCommand.CreateFromTask(async cancellationToken =>
            {
                // Unlike Videos, this asks for camera permission on every execution and keeps no
                // result.
                var status = await _checkCameraPermission.Handle(Unit.Default).GetAwaiter();

                cancellationToken.ThrowIfCancellationRequested();

                // Any status other than Granted, such as Denied or Restricted, goes to the denied
                // command rather than opening the camera.
                if (status != PermissionStatus.Granted)
                    await PermissionCameraDenied.Execute();
                else
                    await _openCamera.Handle(Unit.Default).GetAwaiter();
            });

        /// <summary>
        /// Allows you to navigate to the phone's gallery.
        /// </summary>
        public ReactiveCommand<Unit, Unit> OpenGallery
            => ReactiveCommand.CreateFromTask(async cancellationToken =>
            {
                // Follows the same flow as OpenCamera but for the gallery; it does not update the
                // status cached for Videos.
                var status = await _checkGalleryPermission.Handle(Unit.Default).GetAwaiter();

                cancellationToken.ThrowIfCancellationRequested();

                if (status != PermissionStatus.Granted)
                    await PermissionGalleryDenied.Execute();
                else
                    await _openGallery.Handle(Unit.Default).GetAwaiter();
            });
    }
}
