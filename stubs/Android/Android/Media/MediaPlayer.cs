// Stand-in for the Android platform on this machine: plays a video file. Its duration comes from ffprobe; while it plays, its position advances with the host's clock, and the end of the video, seeks and completion are told on the looper it was made on.
using Android.OS;

namespace Android.Media;

public class MediaPlayer : Java.Lang.Object
{
    private readonly Handler handler = new();
    private readonly string path;
    private long position;
    private long? playingSince;
    private int playing;

    internal MediaPlayer(string path)
    {
        this.path = path;
    }

    public interface IOnPreparedListener
    {
        void OnPrepared(MediaPlayer mp);
    }

    public event EventHandler SeekComplete;

    // The video played to its end (VideoView tells its Completion).
    internal event EventHandler Completed;

    // In milliseconds, once prepared.
    public int Duration { get; private set; }

    public bool Looping { get; set; }

    public bool IsPlaying => playingSince != null;

    public int CurrentPosition => (int)Math.Min(Duration, position + (playingSince is { } since ? Environment.TickCount64 - since : 0));

    public void Start()
    {
        if (IsPlaying)
        {
            return;
        }

        if (position >= Duration)
        {
            position = 0;
        }

        Play();
    }

    public void Pause()
    {
        if (!IsPlaying)
        {
            return;
        }

        position = CurrentPosition;
        playingSince = null;
        playing++;
    }

    public void SeekTo(int msec)
    {
        position = Math.Clamp(msec, 0, Duration);
        if (IsPlaying)
        {
            Play();
        }

        handler.Post(() => SeekComplete?.Invoke(this, EventArgs.Empty));
    }

    // Reads the file's duration; an IOException when it is no video.
    internal void Prepare() => Duration = (int)(MediaProbe.DurationMillis(path) ?? throw new IOException($"Can't play {path}: no video ffprobe can read."));

    // Plays from the position; the end comes when the rest of the video has played on the host's clock.
    private void Play()
    {
        playingSince = Environment.TickCount64;
        var run = ++playing;
        handler.PostDelayed(() =>
        {
            if (run == playing)
            {
                End();
            }
        }, Duration - position);
    }

    private void End()
    {
        position = Looping ? 0 : Duration;
        if (Looping)
        {
            Play();
            return;
        }

        playingSince = null;
        playing++;
        Completed?.Invoke(this, EventArgs.Empty);
    }
}
