// Stand-in for the Android platform on this machine: the rules of a relative layout's child.
namespace Android.Widget;

public enum LayoutRules
{
    AlignParentBottom = 12,
    AlignParentStart = 20,
}
