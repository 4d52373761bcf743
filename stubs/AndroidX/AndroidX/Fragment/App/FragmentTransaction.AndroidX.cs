// Stand-in for AndroidX on this machine: a transaction put on its manager's back stack, so popping the stack undoes it.
namespace AndroidX.Fragment.App;

public partial class FragmentTransaction
{
    private bool addToBackStack;

    public FragmentTransaction AddToBackStack(string name)
    {
        addToBackStack = true;
        return this;
    }
}
