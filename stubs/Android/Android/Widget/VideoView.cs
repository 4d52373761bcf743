// Stand-in for the Android platform on this machine: a view playing a video through its MediaPlayer: after the current message it prepares the file and tells the prepared listener the player; it raises Completion when the video has played to its end.
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public class VideoView : View
{
    private MediaPlayer player;
    private MediaPlayer.IOnPreparedListener preparedListener;

    public VideoView(Context context) : base(context)
    {
    }

    public VideoView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public event EventHandler Completion;

    public int CurrentPosition => player?.CurrentPosition ?? 0;

    public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener l) => preparedListener = l;

    public void SetVideoPath(string path)
    {
        player?.Pause();
        var opened = player = new MediaPlayer(path);
        opened.Completed += (_, _) => Completion?.Invoke(this, EventArgs.Empty);
        new Handler().Post(() =>
        {
            if (player != opened)
            {
                return;
            }

            try
            {
                opened.Prepare();
            }
            catch (IOException e)
            {
                Log.Info("VideoView", $"Unable to open content: {path}: {e.Message}");
                return;
            }

            preparedListener?.OnPrepared(opened);
        });
    }

    public void Pause() => player?.Pause();
}
