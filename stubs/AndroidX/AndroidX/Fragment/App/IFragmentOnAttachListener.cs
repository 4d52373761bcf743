// Stand-in for AndroidX on this machine: hears each fragment its FragmentManager attaches, just after the fragment's OnAttach.
namespace AndroidX.Fragment.App;

public interface IFragmentOnAttachListener
{
    void OnAttachFragment(FragmentManager fragmentManager, Fragment fragment);
}
