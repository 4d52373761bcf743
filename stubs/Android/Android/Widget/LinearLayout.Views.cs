// Stand-in for the Android platform on this machine: a linear layout's child's weight, its share of the room left over.
namespace Android.Widget;

public partial class LinearLayout
{
    public new partial class LayoutParams
    {
        public LayoutParams(int width, int height, float weight) : base(width, height)
        {
            Weight = weight;
        }

        public float Weight { get; }
    }
}
