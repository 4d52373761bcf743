// Stand-in for the Android platform on this machine: the parent of a view in the view tree.
namespace Android.Views;

public interface IViewParent
{
    void RequestLayout();
}
