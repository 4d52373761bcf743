// Stand-in for the Android platform on this machine: a view's saved state, chained to its parent class's.
using Android.OS;

namespace Android.Views;

public class AbsSavedState : Java.Lang.Object, IParcelable
{
    public static readonly AbsSavedState EmptyState = new((IParcelable)null);

    protected AbsSavedState(IParcelable superState)
    {
        SuperState = superState;
    }

    protected AbsSavedState(Parcel source)
    {
    }

    public IParcelable SuperState { get; }

    public virtual void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
    {
    }
}
