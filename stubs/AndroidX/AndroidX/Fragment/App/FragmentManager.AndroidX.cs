// Stand-in for AndroidX on this machine: the listeners told of each fragment the manager attaches (an activity's own manager also tells the activity), and the back stack of transactions, popped by undoing the last.
namespace AndroidX.Fragment.App;

public partial class FragmentManager
{
    private readonly List<IFragmentOnAttachListener> onAttachListeners = new();
    private readonly Stack<BackStackRecord> backStack = new();

    public void AddFragmentOnAttachListener(IFragmentOnAttachListener listener) => onAttachListeners.Add(listener);

    public void RemoveFragmentOnAttachListener(IFragmentOnAttachListener listener) => onAttachListeners.Remove(listener);

    // Runs the waiting transactions, then undoes the last one put on the back stack: the fragments it added go, those it removed come back where they were; false when the stack is empty.
    public bool PopBackStackImmediate()
    {
        ExecutePendingTransactions();
        if (backStack.Count == 0)
        {
            return false;
        }

        var record = backStack.Pop();
        foreach (var fragment in record.Added)
        {
            Remove(fragment);
        }

        foreach (var (fragment, containerId, tag) in record.Removed)
        {
            Add(fragment, containerId, tag);
        }

        return true;
    }

    internal void DispatchOnAttachFragment(Fragment fragment)
    {
        if (Parent == null)
        {
            HostActivity?.OnAttachFragment(fragment);
        }

        foreach (var listener in onAttachListeners.ToList())
        {
            listener.OnAttachFragment(this, fragment);
        }
    }

    // The fragments added now, each with its container and tag.
    internal List<(Fragment Fragment, int ContainerId, string Tag)> Added() => fragments.Select(f => (f, f.ContainerId, f.Tag)).ToList();

    // A transaction that ran: what it changed against the fragments there before it.
    internal void PushBackStack(List<(Fragment Fragment, int ContainerId, string Tag)> before)
    {
        var added = fragments.Where(f => before.All(b => b.Fragment != f)).ToList();
        var removed = before.Where(b => !fragments.Contains(b.Fragment)).ToList();
        backStack.Push(new BackStackRecord(added, removed));
    }

    private sealed record BackStackRecord(List<Fragment> Added, List<(Fragment Fragment, int ContainerId, string Tag)> Removed);
}
