// Stand-in for the Android platform on this machine: a drawable resource by its id (what AndroidX's AppCompatResources hands on to).
using Android.Graphics.Drawables;

namespace Android.Content;

public abstract partial class Context
{
    public Drawable GetDrawable(int id) => Resources.GetDrawable("@drawable/" + Resources.GetResourceEntryName(id));
}
