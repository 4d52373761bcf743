/*
 * Bridges the Java prepared-listener callback to a .NET Prepared event whose arguments carry the
 * prepared MediaPlayer. Subscribe to Prepared before handing the listener to a player.
 */
using Android.Media;
using System;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Video
{
    public class OnPreparedListener : Java.Lang.Object, MediaPlayer.IOnPreparedListener
    {
        public void OnPrepared(MediaPlayer mp)
        {
            OnPrepared(new PreparedEventArgs {MediaPlayer = mp});
        }

        public event EventHandler<PreparedEventArgs> Prepared;
        
        protected virtual void OnPrepared(PreparedEventArgs e) {
            Prepared?.Invoke(this, e);
        }

        public class PreparedEventArgs : EventArgs {
            public MediaPlayer MediaPlayer { get; set; }
        }   
    }
}
