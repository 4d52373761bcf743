// Stand-in for the Android platform on this machine: a button with a checked state, which a click toggles; CheckedChange is raised each time the state changes.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public abstract class CompoundButton : Button
{
    private bool isChecked;

    protected CompoundButton(Context context) : base(context)
    {
        Click += OnClick;
    }

    protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Click += OnClick;
    }

    public event EventHandler<CheckedChangeEventArgs> CheckedChange;

    public virtual bool Checked
    {
        get => isChecked;
        set
        {
            if (isChecked == value)
            {
                return;
            }

            isChecked = value;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            OnPropertyChanged(nameof(Checked));
        }
    }

    public virtual void Toggle() => Checked = !Checked;

    // The first Click handler: the state toggles before the app's own handlers run, as on Android.
    private void OnClick(object sender, EventArgs e) => Toggle();

    public class CheckedChangeEventArgs : EventArgs
    {
        public CheckedChangeEventArgs(bool isChecked)
        {
            IsChecked = isChecked;
        }

        public bool IsChecked { get; }
    }
}
