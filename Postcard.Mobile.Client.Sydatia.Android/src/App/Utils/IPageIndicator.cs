/*
 * A page indicator is itself a ViewPager page-change listener, and also accepts a separate
 * listener through SetOnPageChangeListener.
 */
using AndroidX.ViewPager.Widget;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Utils;

public interface IPageIndicator : ViewPager.IOnPageChangeListener
{
    ViewPager ViewPager { get; set; }
    int CurrentItem { set; }

    void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);
    void NotifyDataSetChanged();
}
