/*
 * Replaces every child of a LinearLayout with a sequence of fragments. The fragments are added in
 * order and hosted by the given parent fragment.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Layouts;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension;

public static class LinearLayoutExtensions
{
    /// <summary>
    /// The sequence is enumerated once, so a lazy Select creates its fragments at this point.
    /// Passing an empty sequence just leaves the layout empty.
    /// </summary>
    public static void AddRange(this LinearLayout linearLayout, IEnumerable<ReactiveFragment> views, AndroidX.Fragment.App.Fragment fragmentStackLayout)
    {
        // this removes all columns from linear layout before rendering
        linearLayout!.RemoveAllViews();

        // fills columns starting from the top left field 
        foreach (var fragment in views)
            linearLayout.AddFragment(fragment, fragmentStackLayout);

        // tells the GUI that the displayed content of this view container has changed
        linearLayout.RequestLayout();
    }
}
