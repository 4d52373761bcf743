// Stand-in for Google Material on this machine: a Material check box, which besides CheckedChange raises CheckedStateChanged each time its state changes; the error state is not used, so ErrorChanged is declared only.
using Android.Content;
using Android.Util;

namespace Google.Android.Material.CheckBox;

public class MaterialCheckBox : global::Android.Widget.CheckBox
{
    public MaterialCheckBox(Context context) : base(context)
    {
    }

    public MaterialCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public event EventHandler<CheckedStateChangedEventArgs> CheckedStateChanged;

    public event EventHandler<ErrorChangedEventArgs> ErrorChanged;

    // The state reported: 1 checked, 0 unchecked (the third, indeterminate, is never set here).
    public override bool Checked
    {
        get => base.Checked;
        set
        {
            if (base.Checked == value)
            {
                return;
            }

            base.Checked = value;
            CheckedStateChanged?.Invoke(this, new CheckedStateChangedEventArgs(this, value ? 1 : 0));
        }
    }

    public class CheckedStateChangedEventArgs : EventArgs
    {
        public CheckedStateChangedEventArgs(MaterialCheckBox checkBox, int state)
        {
            CheckBox = checkBox;
            State = state;
        }

        public MaterialCheckBox CheckBox { get; }

        public int State { get; }
    }

    public class ErrorChangedEventArgs : EventArgs
    {
    }
}
