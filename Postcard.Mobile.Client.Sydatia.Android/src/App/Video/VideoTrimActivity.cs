/*
 * Plays a video, lets the user pick a start and an end on a timeline, and trims the video to that
 * range, returning the new file's path as the activity result. The input path arrives in the
 * video_path extra. Once the VideoView is prepared, its MediaPlayer is kept and the seek bar,
 * counted in whole seconds, is sized to the video. Play starts a 200 ms polling loop that rewinds
 * to the selected start when playback reaches the selected end; pause and timeline changes cancel
 * it. Done trims on a background task.
 */
using System;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using System.Threading.Tasks;
using Android.Views;
using Android.App;
using Quaritro.Xamarin.Localize;
using System.Threading;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Video
{
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class VideoTrimActivity : ToolbarActivity
    {
        /// <summary>
        /// Extra key used both for the input path and for the trimmed path in the result, so
        /// GetData reads either one.
        /// </summary>
        const string KeyVideoPath = "video_path";

        bool _isPause;
        /// <summary>
        /// Null until the VideoView reports that it is prepared; play and seek do nothing before
        /// then.
        /// </summary>
        MediaPlayer _mediaPlayer;
        /// <summary>
        /// Controls the current polling loop. It is replaced on each play, and cancelled and
        /// cleared on pause.
        /// </summary>
        CancellationTokenSource _tokenSource;

        TimeSpan _videoDuration;
        string _videoPath;

        NewLoadingDialogFragment _loadingDialogFragment;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_video_trim, menu);
            menu.FindItem(Resource.Id.done).SetTitle(L.mp_general_ok);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.done)
            {
                Done();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Views are looked up before any handler uses them. The prepared listener is attached
        /// before the path is set, so the MediaPlayer is captured when loading finishes.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_video_trim);

            _seekBarView = FindViewById<SeekBar>(Resource.Id.seekBarView);
            _timelineView = FindViewById<VideoTimelineView>(Resource.Id.timelineView);
            _videoView = FindViewById<VideoView>(Resource.Id.videoView);
            _sliderLeftText = FindViewById<TextView>(Resource.Id.slider_left_text);
            _sliderRightText = FindViewById<TextView>(Resource.Id.slider_right_text);
            _play = FindViewById<ImageButton>(Resource.Id.play);
            _pause = FindViewById<ImageButton>(Resource.Id.pause);

            _videoPath = GetData(Intent);

            var onPreparedListener = new OnPreparedListener();
            onPreparedListener.Prepared += OnPreparedListenerOnPrepared;
            _videoView.SetOnPreparedListener(onPreparedListener);
            _videoView.Completion += VideoViewOnCompletion;
            _videoView.SetVideoPath(_videoPath);
            _timelineView.SetVideoPath(_videoPath);

            _play.Visibility = ViewStates.Visible;
            _pause.Visibility = ViewStates.Gone;

            _play.Click += PlayOnClick;
            _pause.Click += PauseOnClick;
        }

        private void PauseOnClick(object o, EventArgs eventArgs)
        {
            Pause();
        }

        private void PlayOnClick(object o, EventArgs eventArgs)
        {
            Play();
        }

        /// <summary>
        /// Play and Pause swap the two buttons so that exactly one is visible, then drive the
        /// player.
        /// </summary>
        void Play()
        {
            _play.Visibility = ViewStates.Gone;
            _pause.Visibility = ViewStates.Visible;
            PlayVideo();
        }

        void Pause()
        {
            _play.Visibility = ViewStates.Visible;
            _pause.Visibility = ViewStates.Gone;
            PauseVideo();
        }

        /// <summary>
        /// When the file plays to its end, playback rewinds to the selected start and the play
        /// button shows again.
        /// </summary>
        void VideoViewOnCompletion(object sender, EventArgs eventArgs)
        {
            SeekVideoToStart();
        }

        /// <summary>
        /// Timeline handlers are attached only while the activity is resumed, and OnPause removes
        /// them again.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _timelineView.LeftProgressChanged += OnTimelineViewOnLeftProgressChanged;
            _timelineView.RightProgressChanged += OnTimelineViewOnRightProgressChanged;
        }

        /// <summary>
        /// Runs until the token is cancelled, posting a check to the UI thread every 200 ms. A
        /// position of 12 750 ms shows as progress 12. At or past EndTime, the bar is pinned to the
        /// end and SeekVideoToStart pauses, which cancels the token and ends the loop after the
        /// current delay.
        /// </summary>
        async void RunSyncSeekbarTask(CancellationToken cancellationToken = default)
        {           
            while (!cancellationToken.IsCancellationRequested)
            {
                RunOnUiThread(() =>
                {
                    var currentTime = TimeSpan.FromMilliseconds(_videoView.CurrentPosition);

                    if (currentTime < _timelineView.EndTime)
                    {
                        _seekBarView.Progress = (int)currentTime.TotalSeconds;
                    }
                    else
                    {
                        _seekBarView.Progress = (int)_timelineView.EndTime.TotalSeconds;
                        SeekVideoToStart();
                    }
                });
                await Task.Delay(TimeSpan.FromMilliseconds(200));
            }
        }

        /// <summary>
        /// Pausing first stops the polling loop and shows the play button. The seek to the selected
        /// start, in milliseconds, is skipped while no MediaPlayer is known.
        /// </summary>
        void SeekVideoToStart()
        {
            Pause();
            _mediaPlayer?.SeekTo((int)_timelineView.StartTime.TotalMilliseconds);
        }

        /// <summary>
        /// Cancelling the previous token before creating a new one keeps a single polling loop
        /// running.
        /// </summary>
        void PlayVideo()
        {
            if (_mediaPlayer == null)
            {
                return;
            }

            _mediaPlayer.Start();
            _isPause = false;
            _tokenSource?.Cancel();
            _tokenSource = new CancellationTokenSource();
            RunSyncSeekbarTask(_tokenSource.Token);
        }

        /// <summary>
        /// Works whether or not a loop or a player is active. The player is paused only if it is
        /// playing.
        /// </summary>
        void PauseVideo()
        {
            _tokenSource?.Cancel();
            _tokenSource?.Dispose();
            _tokenSource = null;

            _isPause = true;

            if (_mediaPlayer != null && _mediaPlayer.IsPlaying)
            {
                _mediaPlayer.Pause();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            _timelineView.LeftProgressChanged -= OnTimelineViewOnLeftProgressChanged;
            _timelineView.RightProgressChanged -= OnTimelineViewOnRightProgressChanged;
        }

        /// <summary>
        /// Stops any polling loop, releases the timeline view and detaches the button handlers
        /// before the base teardown.
        /// </summary>
        protected override void OnDestroy()
        {
            _tokenSource?.Cancel();
            _timelineView?.Destroy();
            _play.Click -= PlayOnClick;
            _pause.Click -= PauseOnClick;
            base.OnDestroy();
        }

        /// <summary>
        /// Keeps the prepared player and sizes the seek bar to the duration in seconds. SeekBar.Min
        /// exists only from API 26, hence the SDK check. Labels use mm:ss, so 95 000 ms shows as
        /// 01:35 and hours are not shown.
        /// </summary>
        void OnPreparedListenerOnPrepared(object o, OnPreparedListener.PreparedEventArgs preparedEventArgs)
        {
            _mediaPlayer = preparedEventArgs.MediaPlayer;
            _videoDuration = TimeSpan.FromMilliseconds(_mediaPlayer.Duration);

            if ((int)global::Android.OS.Build.VERSION.SdkInt > 25)
                _seekBarView.Min = 0;
            
            _seekBarView.Max = (int)_videoDuration.TotalSeconds;
            _seekBarView.KeyProgressIncrement = (int)TimeSpan.FromSeconds(1).TotalSeconds;

            _sliderLeftText.Text = TimeSpan.FromSeconds(0).ToString("mm\\:ss");
            _sliderRightText.Text = _videoDuration.ToString("mm\\:ss");

            if (_mediaPlayer == null)
            {
                return;
            }

            // With looping off, the Completion event fires at the end of the file and rewinds to
            // the selected start.
            _mediaPlayer.Looping = false;
        }

        /// <summary>
        /// Moving the right handle makes the seek bar end at the new end time, resets progress to
        /// the start, and pauses at the start.
        /// </summary>
        void OnTimelineViewOnRightProgressChanged(
            object sender,
            VideoTimelineView.ProgressChangeEventArgs args)
        {
            _sliderRightText.Text = _timelineView.EndTime.ToString("mm\\:ss");

            _seekBarView.Max = (int)_timelineView.EndTime.TotalSeconds;
            _seekBarView.Progress = (int)_timelineView.StartTime.TotalSeconds;

            SeekVideoToStart();
        }

        /// <summary>
        /// Moving the left handle raises the seek bar's minimum to the start (API 26 and above
        /// only), resets progress there, and pauses at the new start.
        /// </summary>
        void OnTimelineViewOnLeftProgressChanged(
            object sender,
            VideoTimelineView.ProgressChangeEventArgs args)
        {
            _sliderLeftText.Text = _timelineView.StartTime.ToString("mm\\:ss");
            if ((int)global::Android.OS.Build.VERSION.SdkInt > 25)
                _seekBarView.Min = (int)_timelineView.StartTime.TotalSeconds;

            _seekBarView.Progress = (int)_timelineView.StartTime.TotalSeconds;

            SeekVideoToStart();
        }

        void Cancel()
        {
            SetResult(Result.Canceled);
            Finish();
        }

        /// <summary>
        /// Enforces a 60-second maximum selection: a start of 0:10 and an end of 1:15 give 65 000
        /// ms, which shows the too-long alert and leaves the activity open. Otherwise the video is
        /// trimmed, and the activity finishes with OK and the output path, or with Canceled and the
        /// exception text in trim_error.
        /// </summary>
        void Done()
        {
            _videoView.Pause();

            var startTime = _timelineView.StartTime;

            // Max duration of Trim video = 60 000 ms
            if (_timelineView.EndTime.TotalMilliseconds - startTime.TotalMilliseconds > 60000)
            {
                AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertVideoTooLong(), null);
            }
            else
            {
                TrimVideo(
                    () =>
                    {
                        var data = new Intent();
                        // Uses the same replacement as TrimVideo, so the returned path names the
                        // file that the trim wrote.
                        data.PutExtra(KeyVideoPath, _videoPath.Replace("tmp.mp4", "tmp2.mp4"));
                        SetResult(Result.Ok, data);
                        Finish();
                    },
                    (ex) =>
                    {
                        var data = new Intent();
                        data.PutExtra("trim_error", ex.ToString());
                        SetResult(Result.Canceled, data);
                        Finish();
                    }
                );
            }
        }

        /// <summary>
        /// Reads the path extra from either the launch intent or a result intent.
        /// </summary>
        public static string GetData(Intent intent)
        {
            return intent.GetStringExtra(KeyVideoPath);
        }

        /// <summary>
        /// A null path leaves the intent unchanged; the same intent is returned either way.
        /// </summary>
        public static Intent PrefillData(Intent intent, string? path)
        {
            if (path == null)
                return intent;

            intent.PutExtra(KeyVideoPath, path);
            return intent;
        }

        private SeekBar _seekBarView { get; set; }
        private VideoTimelineView _timelineView { get; set; }
        private VideoView _videoView { get; set; }
        private TextView _sliderLeftText { get; set; }
        private TextView _sliderRightText { get; set; }
        private ImageButton _play { get; set; }
        private ImageButton _pause { get; set; }

        /// <summary>
        /// Shows the loading dialog, creating it only once, and forces the fragment transaction
        /// through before the background work starts. The trim runs on the thread pool. On success,
        /// the UI thread dismisses the dialog and runs onTrimFinish. Any exception is caught and
        /// passed to onTrimError on the UI thread.
        /// </summary>
        private void TrimVideo(Action onTrimFinish, Action<Exception> onTrimError)
        {
            if (_loadingDialogFragment == null)
                _loadingDialogFragment = NewLoadingDialogFragment.NewInstance("", false);
            if (!_loadingDialogFragment.IsAdded)
                _loadingDialogFragment.Show(
                    base.SupportFragmentManager,
                    "NewLoadingDialogFragment"
                );
            base.SupportFragmentManager.ExecutePendingTransactions();


            Task.Run(() =>
            {
                // The timeline bounds are read when the task starts. The output path is the input
                // path with tmp.mp4 replaced by tmp2.mp4.
                TimeSpan startTime = _timelineView.StartTime;
                TimeSpan endTime = _timelineView.EndTime;
                string outPath = _videoPath.Replace("tmp.mp4", "tmp2.mp4");
                try
                {
                    TrimHelpers.GenVideoUsingMp4Parser(
                        _videoPath, outPath, startTime, endTime,
                        () =>
                        {
                            RunOnUiThread(() =>
                            {
                                _loadingDialogFragment?.DismissAllowingStateLoss();
                                _loadingDialogFragment = null;
                                onTrimFinish();
                            });
                        });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        onTrimError(ex);
                    });
                }

            });
        }
    }
}
