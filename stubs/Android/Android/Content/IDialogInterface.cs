// Stand-in for the Android platform on this machine: a dialog as its listeners see it.
namespace Android.Content;

public interface IDialogInterface
{
    void Cancel();

    void Dismiss();
}

public interface IDialogInterfaceOnCancelListener
{
    void OnCancel(IDialogInterface dialog);
}
