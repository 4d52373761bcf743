/*
 * Wraps MediaPlayer.SeekTo so that a callback runs once when that seek finishes. A handler is
 * attached to SeekComplete before seeking, and it removes itself the first time it fires.
 */
using Android.Media;
using System;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Video
{
    public static class MediaPlayerExtensions
    {
        public static void SeekTo(this MediaPlayer mediaPlayer, int msec, Action onSeekComplete)
        {
            EventHandler? mediaPlayerOnSeekComplete = null;

            mediaPlayerOnSeekComplete = (sender, args) =>
            {
                mediaPlayer.SeekComplete -= mediaPlayerOnSeekComplete;
                onSeekComplete();
            };
            
            mediaPlayer.SeekComplete += mediaPlayerOnSeekComplete;
            mediaPlayer.SeekTo(msec);
        }
    }
}
