// Stand-in for AndroidX on this machine: a fragment shown as a dialog: its dialog shows while it is started, and dismissing either removes both.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App;

public class DialogFragment : Fragment
{
    public Dialog Dialog { get; private set; }

    public bool Cancelable { get; set; } = true;

    public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new(RequireContext());

    public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

    /// <summary>
    /// In this stub the dialog closes only when the removal runs later and destroys the view;
    /// AndroidX dismisses the dialog at once.
    /// </summary>
    public virtual void Dismiss() => Remove(false);

    public void DismissAllowingStateLoss() => Remove(false);

    public void DismissNow() => Remove(true);

    public virtual void OnCancel(IDialogInterface dialog)
    {
    }

    public override void OnStart()
    {
        base.OnStart();
        Dialog?.Show();
    }

    public override void OnStop()
    {
        Dialog?.Hide();
        base.OnStop();
    }

    internal override void CreateView(ViewGroup container)
    {
        Dialog = OnCreateDialog(null);
        Dialog.SetCancelable(Cancelable);
        Dialog.CancelEvent += (_, _) => OnCancel(Dialog);
        Dialog.DismissEvent += (_, _) =>
        {
            if (IsAdded)
            {
                Remove(false);
            }
        };
        base.CreateView(null);
        if (View != null)
        {
            Dialog.SetContentView(View);
        }
    }

    internal override void DestroyView()
    {
        base.DestroyView();
        var dialog = Dialog;
        Dialog = null;
        dialog?.Dismiss();
    }

    private void Remove(bool now)
    {
        if (FragmentManager is not { } manager)
        {
            return;
        }

        var transaction = manager.BeginTransaction().Remove(this);
        if (now)
        {
            transaction.CommitNow();
        }
        else
        {
            transaction.Commit();
        }
    }
}
