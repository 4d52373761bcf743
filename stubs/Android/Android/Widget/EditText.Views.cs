// Stand-in for the Android platform on this machine: a text field takes the focus when asked.
namespace Android.Widget;

public partial class EditText
{
    internal override bool FocusableByDefault => true;
}
