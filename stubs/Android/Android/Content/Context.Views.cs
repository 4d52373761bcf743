// Stand-in for the Android platform on this machine: a context's layout inflater service and its theme.
using Android.Content.Res;

namespace Android.Content;

public abstract partial class Context
{
    public const string LayoutInflaterService = "layout_inflater";

    // The theme gives no attribute values of its own: a view's attributes come from its XML.
    public Resources.Theme Theme => new(Resources);
}
