// Stand-in for the Android platform on this machine: a paint for text layouts.
using Android.Graphics;

namespace Android.Text;

public class TextPaint : Paint
{
}
