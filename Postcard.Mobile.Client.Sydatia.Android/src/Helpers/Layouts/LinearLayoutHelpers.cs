/*
 * Hosts a fragment inside a LinearLayout by adding a new FrameLayout child with a generated id,
 * then committing a transaction that places the fragment into that container. One public overload
 * uses an activity's SupportFragmentManager. The other uses a parent fragment's
 * ChildFragmentManager, which nests the fragment under that parent.
 */
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.Layouts;

public static class LinearLayoutHelpers
{
    /// <summary>
    /// Add the fragment to this layout hosting the fragment under the current activity
    /// </summary>
    public static void AddFragment(this LinearLayout linearLayout, ReactiveFragment fragment,
        AppCompatActivity fromActivity)
    {
        // The null checks run before SupportFragmentManager is read, so a null argument fails here
        // with a clear exception.
        ArgumentNullException.ThrowIfNull(fragment);
        ArgumentNullException.ThrowIfNull(fromActivity);

        AddFragment
        (
            linearLayout,
            fragment,
            fromActivity.SupportFragmentManager,
            fromActivity
        );
    }

    /// <summary>
    /// Add the fragment to the child fragment of the given parent and hosting it 
    /// under the current parent fragment.
    /// </summary>
    public static void AddFragment(this LinearLayout linearLayout, ReactiveFragment fragment,
        Fragment parentFragment)
    {
        ArgumentNullException.ThrowIfNull(fragment);

        ArgumentNullException.ThrowIfNull(parentFragment);
        // Context is null while the parent fragment is not attached, so the parent must be
        // attached before calling.
        ArgumentNullException.ThrowIfNull(parentFragment.Context);

        AddFragment
        (
            linearLayout,
            fragment,
            parentFragment.ChildFragmentManager,
            parentFragment.Context
        );
    }

    // Host the fragment
    private static void AddFragment(LinearLayout linearLayout, ReactiveFragment fragment,
        FragmentManager fragmentManager, global::Android.Content.Context context)
    {
        var fragmentLayoutParams = new LinearLayout.LayoutParams
            (global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.WrapContent);

        // A generated id cannot collide with ids from layout resources, so Replace targets only
        // this container. Each call adds a new container, so calling twice shows two fragments.
        var childFrameLayoutId = global::Android.Views.View.GenerateViewId();
        var childFrameLayout = new FrameLayout(context)
        {
            Id = childFrameLayoutId,
            LayoutParameters = fragmentLayoutParams
        };

        // The container is added before the commit so that a view with that id exists when the
        // transaction executes.
        linearLayout.AddView(childFrameLayout);

        // Commit schedules the transaction to run later, so the fragment is not yet attached when
        // this method returns.
        fragmentManager.BeginTransaction()
            .Replace(childFrameLayoutId, fragment)
            .Commit();
    }
}
