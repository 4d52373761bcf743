// Stand-in for the Android platform on this machine: the progress a bar shows, kept between its minimum and maximum.
namespace Android.Widget;

public partial class ProgressBar
{
    private int min;
    private int max = 100;
    private int progress;

    public int Min
    {
        get => min;
        set
        {
            min = System.Math.Min(value, max);
            Progress = progress;
        }
    }

    public int Max
    {
        get => max;
        set
        {
            max = System.Math.Max(value, min);
            Progress = progress;
        }
    }

    // Set outside [Min, Max], it stops at the nearer end.
    public int Progress
    {
        get => progress;
        set => SetAndNotify(ref progress, System.Math.Clamp(value, min, max));
    }
}
