// Stand-in for Glide on this machine: the entry point; a request manager for a context.
using Android.Content;

namespace Bumptech.Glide;

public class Glide : Java.Lang.Object
{
    public static RequestManager With(Context context) => new(context);
}
