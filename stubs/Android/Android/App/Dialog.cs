// Stand-in for the Android platform on this machine: a window over its activity; shown, it is among the host's dialogs until dismissed. Back cancels it when it is cancelable.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App;

public partial class Dialog : Java.Lang.Object, IDialogInterface
{
    private bool created;

    public Dialog(Context context)
    {
        Context = context;
        Window = new Window(context);
    }

    /// <summary>
    /// The theme id is ignored here, unlike Android, whose dialog takes its theme from it.
    /// </summary>
    public Dialog(Context context, int themeResId) : this(context)
    {
    }

    /// <summary>
    /// The cancel listener is dropped in this stub, while Android registers it to hear the dialog's
    /// cancel.
    /// </summary>
    protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context)
    {
        Cancelable = cancelable;
    }

    protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public event EventHandler CancelEvent;

    public event EventHandler DismissEvent;

    public Context Context { get; }

    public Window Window { get; }

    public LayoutInflater LayoutInflater => LayoutInflater.From(Context);

    public bool IsShowing { get; private set; }

    private bool Cancelable { get; set; } = true;

    // The activity it shows over.
    internal Activity Owner => Context as Activity;

    public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

    public virtual void SetContentView(View view)
    {
        Window.DecorView.RemoveAllViews();
        Window.DecorView.AddView(view);
    }

    public void SetCancelable(bool flag) => Cancelable = flag;

    protected virtual void OnCreate(Bundle savedInstanceState)
    {
    }

    public virtual void Show()
    {
        if (!created)
        {
            created = true;
            OnCreate(null);
        }

        IsShowing = true;
        ActivityThread.Show(this);
        if (!Window.DecorView.IsAttachedToWindow)
        {
            Window.DecorView.DispatchAttachedToWindow();
        }
    }

    public void Hide()
    {
        IsShowing = false;
        ActivityThread.Hide(this);
        // Hiding detaches the decor view here; Android's hide only makes the decor invisible and
        // leaves it attached.
        Window.DecorView.DispatchDetachedFromWindow();
    }

    // Back on a cancelable dialog.
    public void Cancel()
    {
        CancelEvent?.Invoke(this, EventArgs.Empty);
        Dismiss();
    }

    public virtual void Dismiss()
    {
        if (!IsShowing && !ActivityThread.Dialogs.Contains(this))
        {
            return;
        }

        Hide();
        DismissEvent?.Invoke(this, EventArgs.Empty);
    }

    // The host's back key: a cancelable dialog is cancelled.
    public virtual void OnBackPressed()
    {
        if (Cancelable)
        {
            Cancel();
        }
    }
}

public class ProgressDialog : Dialog
{
    public ProgressDialog(Context context) : base(context)
    {
    }

    public string Message { get; private set; }

    public void SetMessage(string message) => Message = message;
}
