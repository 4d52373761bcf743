// Stand-in for Google Material on this machine: how a bottom sheet view rests (expanded, collapsed...); one behaviour a view.
using System.Runtime.CompilerServices;

namespace Google.Android.Material.BottomSheet;

public class BottomSheetBehavior : Java.Lang.Object
{
    public const int StateExpanded = 3;
    public const int StateCollapsed = 4;

    private static readonly ConditionalWeakTable<global::Android.Views.View, BottomSheetBehavior> Behaviors = new();

    public int State { get; set; } = StateCollapsed;

    public bool Hideable { get; set; }

    public static BottomSheetBehavior From(global::Android.Views.View view) => Behaviors.GetValue(view, _ => new BottomSheetBehavior());
}
