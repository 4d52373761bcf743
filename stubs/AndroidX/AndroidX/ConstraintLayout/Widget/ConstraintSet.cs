// Stand-in for AndroidX on this machine: a copy of the constraints of a ConstraintLayout's children, changed, then applied back to their layout parameters.
using Android.Views;

namespace AndroidX.ConstraintLayout.Widget;

public class ConstraintSet : Java.Lang.Object
{
    private readonly Dictionary<int, string> dimensionRatios = new();

    // Takes the constraints the layout's children with ids have now.
    public void Clone(ConstraintLayout constraintLayout)
    {
        dimensionRatios.Clear();
        for (var i = 0; i < constraintLayout.ChildCount; i++)
        {
            var child = constraintLayout.GetChildAt(i);
            if (child.Id != View.NoId)
            {
                dimensionRatios[child.Id] = (child.LayoutParameters as ConstraintLayout.LayoutParams)?.DimensionRatio;
            }
        }
    }

    public void SetDimensionRatio(int viewId, string ratio) => dimensionRatios[viewId] = ratio;

    // The children take the set's constraints in constraint layout parameters (keeping their size and margins), and the layout is laid out again.
    public void ApplyTo(ConstraintLayout constraintLayout)
    {
        for (var i = 0; i < constraintLayout.ChildCount; i++)
        {
            var child = constraintLayout.GetChildAt(i);
            if (!dimensionRatios.TryGetValue(child.Id, out var ratio) || child.LayoutParameters is not { } current)
            {
                continue;
            }

            if (current is not ConstraintLayout.LayoutParams layoutParams)
            {
                layoutParams = new ConstraintLayout.LayoutParams(current.Width, current.Height);
                if (current is ViewGroup.MarginLayoutParams margins)
                {
                    layoutParams.SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
                }
            }

            layoutParams.DimensionRatio = ratio;
            child.LayoutParameters = layoutParams;
        }
    }
}
