// Stand-in for Google Material on this machine: the number shown on a navigation item.
namespace Google.Android.Material.Badge;

public class BadgeDrawable : global::Android.Graphics.Drawables.Drawable
{
    internal BadgeDrawable()
    {
    }

    public int Number { get; set; }

    public bool IsVisible { get; private set; } = true;

    public bool SetVisible(bool visible)
    {
        var changed = IsVisible != visible;
        IsVisible = visible;
        return changed;
    }
}
