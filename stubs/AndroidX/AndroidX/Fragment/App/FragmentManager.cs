// Stand-in for AndroidX on this machine: the fragments of an activity (or of a fragment's children); committed transactions run on the main looper, and its fragments follow the host's state.
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App;

public partial class FragmentManager : Java.Lang.Object
{
    private readonly List<Fragment> fragments = new();
    private readonly List<Action> pending = new();
    private readonly FragmentActivity hostActivity;
    private FragmentState hostState;
    private bool executing;

    internal FragmentManager(FragmentActivity activity)
    {
        hostActivity = activity;
    }

    // Made when first asked for: its fragments start at the parent's state.
    internal FragmentManager(Fragment parent)
    {
        Parent = parent;
        hostState = parent.State;
    }

    internal FragmentActivity HostActivity => Parent?.Activity ?? hostActivity;

    internal Fragment Parent { get; }

    // Once its host is destroyed.
    public bool IsDestroyed { get; private set; }

    public FragmentTransaction BeginTransaction() => new(this);

    public Fragment FindFragmentByTag(string tag) => fragments.LastOrDefault(f => f.Tag == tag);

    // A transaction committed while another runs (from a fragment's lifecycle) runs right after it.
    public bool ExecutePendingTransactions()
    {
        var ran = pending.Count > 0;
        // In this stub a call made while transactions run returns here; AndroidX throws
        // IllegalStateException because the manager is already executing.
        if (executing)
        {
            return ran;
        }

        executing = true;
        try
        {
            while (pending.Count > 0)
            {
                var next = pending[0];
                pending.RemoveAt(0);
                next();
            }
        }
        finally
        {
            executing = false;
        }

        return ran;
    }

    internal void Enqueue(Action operations, bool now)
    {
        pending.Add(operations);
        if (now)
        {
            ExecutePendingTransactions();
        }
        else
        {
            new Handler(Looper.MainLooper).Post(() => ExecutePendingTransactions());
        }
    }

    internal void Add(Fragment fragment, int containerId, string tag)
    {
        fragment.FragmentManager = this;
        fragment.ContainerId = containerId;
        fragment.Tag = tag ?? fragment.Tag;
        fragment.IsRemoving = false;
        // In this stub a fragment already added is added again; AndroidX throws
        // IllegalStateException.
        fragments.Add(fragment);
        fragment.MoveToState(hostState, Container(containerId));
    }

    internal void Remove(Fragment fragment)
    {
        if (!fragments.Remove(fragment))
        {
            return;
        }

        fragment.IsRemoving = true;
        fragment.MoveToState(FragmentState.Initializing, null);
        fragment.FragmentManager = null;
    }

    internal void Replace(Fragment fragment, int containerId, string tag)
    {
        foreach (var old in fragments.Where(f => f.ContainerId == containerId && containerId != 0).ToList())
        {
            Remove(old);
        }

        Add(fragment, containerId, tag);
    }

    // The host moved to a state: the fragments follow it, after the transactions waiting to run.
    internal void MoveHostTo(FragmentState state)
    {
        hostState = state;
        IsDestroyed = state == FragmentState.Initializing && (Parent?.IsRemoving ?? HostActivity?.IsFinishing ?? false);
        if (state >= FragmentState.Created)
        {
            ExecutePendingTransactions();
        }

        foreach (var fragment in fragments.ToList())
        {
            fragment.MoveToState(state, Container(fragment.ContainerId));
        }
    }

    private ViewGroup Container(int containerId)
        => containerId == 0 ? null : (Parent != null ? Parent.View?.FindViewById(containerId) : HostActivity?.FindViewById(containerId)) as ViewGroup;
}

public partial class FragmentTransaction : Java.Lang.Object
{
    private readonly FragmentManager manager;
    private readonly List<Action> operations = new();

    internal FragmentTransaction(FragmentManager manager)
    {
        this.manager = manager;
    }

    public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

    public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
    {
        operations.Add(() => manager.Add(fragment, containerViewId, tag));
        return this;
    }

    public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

    public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

    /// <summary>
    /// This stub accepts a zero container id; AndroidX throws IllegalArgumentException for it.
    /// </summary>
    public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
    {
        operations.Add(() => manager.Replace(fragment, containerViewId, tag));
        return this;
    }

    public FragmentTransaction Remove(Fragment fragment)
    {
        operations.Add(() => manager.Remove(fragment));
        return this;
    }

    public int Commit()
    {
        manager.Enqueue(Run, false);
        // Always 0 in this stub; AndroidX returns the back stack entry's id, or a negative number
        // without addToBackStack.
        return 0;
    }

    /// <summary>
    /// This stub first runs earlier commits that are still waiting; AndroidX runs only this
    /// transaction.
    /// </summary>
    public void CommitNow() => manager.Enqueue(Run, true);

    private void Run()
    {
        var before = manager.Added();
        foreach (var operation in operations)
        {
            operation();
        }

        if (addToBackStack)
        {
            manager.PushBackStack(before);
        }
    }
}
