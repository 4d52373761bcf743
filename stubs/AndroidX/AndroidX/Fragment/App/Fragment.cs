// Stand-in for AndroidX on this machine: a part of a screen with its own view and lifecycle, which its FragmentManager moves along with its host.
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App;

public partial class Fragment : Java.Lang.Object
{
    private FragmentManager childFragmentManager;

    public Bundle Arguments { get; set; }

    public string Tag { get; internal set; }

    // The id of the view this fragment's view is put in (0 for none).
    public int ContainerId { get; internal set; }

    public View View { get; private set; }

    public FragmentActivity Activity => FragmentManager?.HostActivity;

    public Context Context => Activity;

    /// <summary>
    /// Without a context this stub falls back to the system resources; AndroidX throws
    /// IllegalStateException because the fragment is not attached.
    /// </summary>
    public Resources Resources => Context?.Resources ?? Resources.System;

    public FragmentManager FragmentManager { get; internal set; }

    public FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager(this);

    public bool IsAdded => FragmentManager != null && !IsRemoving;

    internal bool IsRemoving { get; set; }

    internal FragmentState State { get; private set; }

    public LayoutInflater LayoutInflater => LayoutInflater.From(Context);

    public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");

    public Context RequireContext() => RequireActivity();

    public virtual void OnAttach(Context context)
    {
    }

    public virtual void OnCreate(Bundle savedInstanceState)
    {
    }

    public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

    public virtual void OnViewCreated(View view, Bundle savedInstanceState)
    {
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnStop()
    {
    }

    public virtual void OnDestroyView()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void OnDetach()
    {
    }

    public virtual void OnSaveInstanceState(Bundle outState)
    {
    }

    // The view is made as the fragment reaches ViewCreated; a DialogFragment puts it in its dialog instead of a container.
    internal virtual void CreateView(ViewGroup container)
    {
        View = OnCreateView(LayoutInflater, container, null);
        if (View != null)
        {
            // In this stub a container id with no view found just leaves the view out; AndroidX
            // throws IllegalArgumentException for it.
            container?.AddView(View);
            OnViewCreated(View, null);
        }
    }

    internal virtual void DestroyView()
    {
        OnDestroyView();
        if (View?.Parent is ViewGroup parent)
        {
            parent.RemoveView(View);
        }

        View = null;
    }

    // Moves the fragment one state at a time to the target, calling its lifecycle and its children's on the way.
    internal void MoveToState(FragmentState target, ViewGroup container)
    {
        while (State < target)
        {
            switch (State)
            {
                case FragmentState.Initializing:
                    OnAttach(Context);
                    FragmentManager.DispatchOnAttachFragment(this);
                    break;
                case FragmentState.Attached:
                    // The saved state is null in this stub; AndroidX passes the bundle saved
                    // before the fragment was recreated.
                    OnCreate(null);
                    break;
                case FragmentState.Created:
                    CreateView(container);
                    break;
                case FragmentState.ViewCreated:
                    OnStart();
                    break;
                case FragmentState.Started:
                    OnResume();
                    break;
            }

            State++;
            childFragmentManager?.MoveHostTo(State);
        }

        while (State > target)
        {
            State--;
            childFragmentManager?.MoveHostTo(State);
            switch (State)
            {
                case FragmentState.Started:
                    OnPause();
                    break;
                case FragmentState.ViewCreated:
                    OnStop();
                    break;
                case FragmentState.Created:
                    DestroyView();
                    break;
                case FragmentState.Attached:
                    OnDestroy();
                    break;
                case FragmentState.Initializing:
                    OnDetach();
                    break;
            }
        }
    }
}

internal enum FragmentState
{
    Initializing,
    Attached,
    Created,
    ViewCreated,
    Started,
    Resumed,
}
