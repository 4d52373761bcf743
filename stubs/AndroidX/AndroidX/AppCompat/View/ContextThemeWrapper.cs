// Stand-in for AndroidX on this machine: a context with a style applied; views made in it are made in the wrapped context.
using Android.Content;

namespace AndroidX.AppCompat.View;

public class ContextThemeWrapper : Context
{
    public ContextThemeWrapper(Context context, int themeResId)
    {
        BaseContext = context;
        ThemeResId = themeResId;
    }

    public Context BaseContext { get; }

    public int ThemeResId { get; }

    public override Context ApplicationContext => BaseContext.ApplicationContext;
}
