// Stand-in for Google Material on this machine: a bar of menu items (its app:menu); picking one, by a tap or by setting SelectedItemId, raises ItemSelected.
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Badge;

namespace Google.Android.Material.Navigation;

public abstract class NavigationBarView : FrameLayout
{
    private readonly Dictionary<int, BadgeDrawable> badges = new();
    private int selectedItemId;

    protected NavigationBarView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Menu = new Menu(context);
        if (attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "menu") is { } menu)
        {
            new MenuInflater(context).Inflate(Resources.GetIdentifier(menu[(menu.IndexOf('/') + 1)..], "menu", null), Menu);
        }
    }

    public event EventHandler<ItemSelectedEventArgs> ItemSelected;

    public IMenu Menu { get; }

    public int SelectedItemId
    {
        get => selectedItemId;
        set
        {
            if (Menu.FindItem(value) is not { } item)
            {
                return;
            }

            selectedItemId = value;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(true, item));
        }
    }

    public BadgeDrawable GetOrCreateBadge(int menuItemId) => badges.TryGetValue(menuItemId, out var badge) ? badge : badges[menuItemId] = new BadgeDrawable();

    // For the host: the badge of an item, if it has one.
    public BadgeDrawable GetBadge(int menuItemId) => badges.GetValueOrDefault(menuItemId);

    public class ItemSelectedEventArgs : EventArgs
    {
        public ItemSelectedEventArgs(bool handled, IMenuItem p0)
        {
            Handled = handled;
            P0 = p0;
        }

        public bool Handled { get; set; }

        public IMenuItem P0 { get; }
    }
}
