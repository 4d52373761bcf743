// Stand-in for the Android platform on this machine: a view showing a text, plain or carrying spans (links a host can click), raising its text-change events each time the text is set.
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class TextView : View
{
    private string error;

    private Java.Lang.ICharSequence text = new SpannableString(string.Empty);

    protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public TextView(Context context) : base(context)
    {
    }

    public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

    public event EventHandler<TextChangedEventArgs> TextChanged;

    public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

    // Declared only: no keyboard action key is pressed here.
    public event EventHandler<EditorActionEventArgs> EditorAction;

    // Never null: setting null shows no text. A plain text drops the spans of the one before.
    public string Text
    {
        get => text.ToString();
        set => SetText(new SpannableString(value));
    }

    public Java.Lang.ICharSequence TextFormatted
    {
        get => text;
        set => SetText(value ?? new SpannableString(string.Empty));
    }

    public IMovementMethod MovementMethod { get; set; }

    public GravityFlags Gravity { get; set; }

    // The style resource whose text attributes (size, colour, font) the text takes.
    internal int TextAppearance { get; private set; }

    // The error shown beside the text; null shows none.
    public string Error
    {
        get => error;
        set => SetAndNotify(ref error, value);
    }

    public Android.Content.Res.ColorStateList TextColors { get; private set; }

    public void SetTextColor(Android.Content.Res.ColorStateList colors) => TextColors = colors;

    public void SetTextAppearance(int resId) => TextAppearance = resId;

    // As on Android, every set notifies, even of the same text: the whole old text is replaced by the whole new one.
    private void SetText(Java.Lang.ICharSequence value)
    {
        value = Filter(value);
        var oldLength = text.ToString().Length;
        var newLength = value.ToString().Length;
        BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, oldLength, newLength));
        text = value;
        TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, oldLength, newLength));
        AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        OnPropertyChanged(nameof(Text));
    }

    public class EditorActionEventArgs : EventArgs
    {
    }
}
