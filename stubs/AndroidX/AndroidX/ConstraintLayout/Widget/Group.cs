// Stand-in for AndroidX on this machine: a view with no content of its own whose visibility the views it references (constraint_referenced_ids) take in their ConstraintLayout.
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.ConstraintLayout.Widget;

public class Group : View
{
    private const string AppNamespace = "http://schemas.android.com/apk/res-auto";

    private readonly string[] referencedIds;

    public Group(Context context) : this(context, null)
    {
    }

    public Group(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        referencedIds = (attrs?.GetAttributeValue(AppNamespace, "constraint_referenced_ids") ?? string.Empty)
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        PropertyChanged += OnPropertyChanged;
    }

    // ConstraintLayout gives the referenced views the group's visibility as it measures them.
    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        ApplyVisibility();
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Visibility))
        {
            ApplyVisibility();
        }
    }

    private void ApplyVisibility()
    {
        if (Parent is not ViewGroup layout)
        {
            return;
        }

        foreach (var name in referencedIds)
        {
            if (layout.FindViewById(Resources.GetIdentifier(name, "id", Context.PackageName)) is { } view && view != this)
            {
                view.Visibility = Visibility;
            }
        }
    }
}
