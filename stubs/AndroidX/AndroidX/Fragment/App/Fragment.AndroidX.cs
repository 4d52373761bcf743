// Stand-in for AndroidX on this machine: a fragment's requests for results (registered contracts and StartActivityForResult) through its activity's registry, its lifecycle state, its parent manager, and fragments made by class name.
using Android.Content;
using Android.OS;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App;

public partial class Fragment : ILifecycleOwner
{
    private FragmentLifecycle lifecycle;

    public Lifecycle.Lifecycle Lifecycle => lifecycle ??= new FragmentLifecycle(this);

    public bool IsResumed => State == FragmentState.Resumed;

    public FragmentManager ParentFragmentManager => FragmentManager ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not associated with a fragment manager.");

    // The fragment of the class named (the .NET type's full name, in any case), with the arguments.
    public static Fragment Instantiate(Context context, string fname, Bundle args)
    {
        var type = AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(assembly => assembly.IsDynamic ? Array.Empty<Type>() : assembly.GetExportedTypes())
            .FirstOrDefault(t => typeof(Fragment).IsAssignableFrom(t) && string.Equals(t.FullName, fname, StringComparison.OrdinalIgnoreCase))
            ?? throw new Java.Lang.IllegalStateException($"Unable to instantiate fragment {fname}: make sure class name exists");
        var fragment = (Fragment)Activator.CreateInstance(type)!;
        fragment.Arguments = args;
        return fragment;
    }

    /// <summary>
    /// This stub registers the contract only at the first launch and accepts a call in any state;
    /// AndroidX registers at once and throws when the fragment is already past created.
    /// </summary>
    public ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, IActivityResultCallback callback) => new Launcher(this, contract, callback);

    // The result comes back to OnActivityResult with this request code, through the activity's registry as AndroidX does it.
    public void StartActivityForResult(Intent intent, int requestCode)
    {
        var activity = Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to Activity");
        var registry = activity.ActivityResultRegistry;
        var code = registry.Register(
            new ActivityResultContracts.StartActivityForResult(),
            output =>
            {
                if (IsAdded)
                {
                    var result = (ActivityResult)output;
                    OnActivityResult(requestCode, result.ResultCode, result.Data);
                }
            },
            once: true);
        registry.Launch(activity, code, intent);
    }

    public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
    {
    }

    // Registered with the host's registry at its first launch; a fragment that is gone hears nothing.
    private sealed class Launcher : ActivityResultLauncher
    {
        private readonly Fragment fragment;
        private readonly ActivityResultContract contract;
        private readonly IActivityResultCallback callback;
        private ActivityResultRegistry registry;
        private int requestCode;

        public Launcher(Fragment fragment, ActivityResultContract contract, IActivityResultCallback callback)
        {
            this.fragment = fragment;
            this.contract = contract;
            this.callback = callback;
        }

        internal override void LaunchInput(object input)
        {
            var activity = fragment.Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {fragment} not attached to Activity");
            if (registry != activity.ActivityResultRegistry)
            {
                registry = activity.ActivityResultRegistry;
                requestCode = registry.Register(contract, Deliver, once: false);
            }

            registry.Launch(activity, requestCode, input);
        }

        private void Deliver(Java.Lang.Object output)
        {
            // This stub delivers results in any state short of destroyed; AndroidX holds a result
            // until the fragment is at least started.
            if (fragment.Lifecycle.CurrentState > AndroidX.Lifecycle.Lifecycle.State.Destroyed)
            {
                callback.OnActivityResult(output);
            }
        }
    }

    private sealed class FragmentLifecycle : Lifecycle.Lifecycle
    {
        private readonly Fragment fragment;

        public FragmentLifecycle(Fragment fragment)
        {
            this.fragment = fragment;
        }

        public override State CurrentState => fragment.State switch
        {
            FragmentState.Initializing => fragment.IsRemoving ? State.Destroyed : State.Initialized,
            FragmentState.Attached => State.Initialized,
            FragmentState.Created or FragmentState.ViewCreated => State.Created,
            FragmentState.Started => State.Started,
            _ => State.Resumed,
        };
    }
}
