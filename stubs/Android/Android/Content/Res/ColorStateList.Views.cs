// Stand-in for the Android platform on this machine: the colour for a view's states, which is the list's one colour in every state.
namespace Android.Content.Res;

public partial class ColorStateList
{
    public int GetColorForState(int[] stateSet, int defaultColor) => DefaultColor;
}
