// Stand-in for Google Material on this machine: the navigation bar at the bottom of a screen.
using Android.Content;
using Android.Util;
using Google.Android.Material.Navigation;

namespace Google.Android.Material.BottomNavigation;

public class BottomNavigationView : NavigationBarView
{
    public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
