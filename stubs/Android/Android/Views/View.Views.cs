// Stand-in for the Android platform on this machine: more of a view's state (selected, activated, focus, padding, background resource, layer) and its tree observer, which a view shares with its window once attached.
using Android.Graphics;

namespace Android.Views;

public partial class View
{
    // android.R.attr's state ids, as a drawable state lists them.
    private const int StateFocused = 16842908;
    private const int StateEnabled = 16842910;
    private const int StateSelected = 16842913;
    private const int StateActivated = 16843518;

    private bool selected;
    private bool activated;
    private bool? focusable;
    private ViewTreeObserver treeObserver;

    public bool Selected
    {
        get => selected;
        set => SetAndNotify(ref selected, value);
    }

    public bool Activated
    {
        get => activated;
        set => SetAndNotify(ref activated, value);
    }

    // Unless set, a view takes the focus when its kind does (a text field does).
    public bool Focusable
    {
        get => focusable ?? FocusableByDefault;
        set => focusable = value;
    }

    internal virtual bool FocusableByDefault => false;

    // Whether the view has its window's focus.
    internal bool IsFocused { get; private set; }

    // Left to right, as this phone's language writes: start is left and end is right.
    public int PaddingStart => PaddingLeft;

    public int PaddingEnd => PaddingRight;

    internal LayerType LayerType { get; private set; }

    // The window's observer once the view is attached; before, one of the view's own, whose listeners join the window's when the view is attached.
    public ViewTreeObserver ViewTreeObserver => IsAttachedToWindow ? RootView.OwnTreeObserver : OwnTreeObserver;

    private ViewTreeObserver OwnTreeObserver => treeObserver ??= new ViewTreeObserver();

    // The top of the view's tree: the window's decor view once attached.
    private View RootView
    {
        get
        {
            var view = this;
            while (view.Parent is View parent)
            {
                view = parent;
            }

            return view;
        }
    }

    // 0 takes the background away.
    public void SetBackgroundResource(int resid)
        => Background = resid == 0 ? null : new Graphics.Drawables.Drawable("@drawable/" + Resources.GetResourceEntryName(resid));

    // The host draws in software only: the layer type is kept, no layer is made.
    public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

    // A focusable, enabled view takes the focus from the one of its window that had it.
    public bool RequestFocus()
    {
        if (!Focusable || !Enabled || Visibility != ViewStates.Visible)
        {
            return false;
        }

        RootView.ClearFocusInTree();
        IsFocused = true;
        return true;
    }

    // The states of the view a drawable or colour state list looks at.
    public int[] GetDrawableState()
    {
        var states = new List<int>();
        if (IsFocused)
        {
            states.Add(StateFocused);
        }

        if (Enabled)
        {
            states.Add(StateEnabled);
        }

        if (Selected)
        {
            states.Add(StateSelected);
        }

        if (Activated)
        {
            states.Add(StateActivated);
        }

        return states.ToArray();
    }

    protected virtual void OnAttachedToWindow()
    {
    }

    protected virtual void OnDetachedFromWindow()
    {
    }

    private void ClearFocusInTree()
    {
        IsFocused = false;
        if (this is ViewGroup group)
        {
            for (var i = 0; i < group.ChildCount; i++)
            {
                group.GetChildAt(i).ClearFocusInTree();
            }
        }
    }

    // On attaching, the view's own observer hands its listeners to the window's, and the window's first traversal (layout, then draw) is asked for.
    private void AttachTreeObserver()
    {
        var root = RootView;
        if (root != this && treeObserver != null)
        {
            root.OwnTreeObserver.Merge(treeObserver);
            treeObserver = null;
        }

        root.OwnTreeObserver.ScheduleTraversal();
    }
}
