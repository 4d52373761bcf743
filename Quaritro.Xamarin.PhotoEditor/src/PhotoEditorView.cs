/*
 * Builds an Android photo editing view from stacked full-size layers: a subsampling image view for
 * the picture, two overlay layouts above it, and a motion view created on first use. Transform and
 * plugin calls are forwarded to a transforms manager and a plugins manager that InitView creates.
 * The transforms manager reports pushes, pops and changes back through delegates bound to the
 * protected On... methods, which raise the public events. Setting ImageSource loads the picture
 * and raises ImageSourceChanged only once the image view reports that the load finished.
 */
using Android;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using Quaritro.Xamarin.PhotoEditor.Widgets;
using Java.Lang;

namespace Quaritro.Xamarin.PhotoEditor;

public class PhotoEditorView : RelativeLayout, IPhotoEditorView, IPhotoEditorViewTransformsManager, IPhotoEditorViewPluginsManager, IPhotoEditorViewInternalImplementation
{
    /// <summary>
    /// These explicit implementations let internal code, through the extension methods, reach the
    /// protected manager and factories without making them public.
    /// </summary>
    PhotoEditorViewTransformsManager IPhotoEditorViewInternalImplementation.TransformsManager => TransformsManager;

    IViewableTransformDrawerFactory IPhotoEditorViewInternalImplementation.DrawerFactory => DrawerFactory;

    IPluginDrawerFactory IPhotoEditorViewInternalImplementation.PluginDrawersFactory => PluginDrawersFactory;

    protected PhotoEditorViewTransformsManager TransformsManager { get; private set; }
    protected PhotoEditorViewPluginsManager PluginsManager { get; private set; }

    public event EventHandler<ImageSourceChangedEventArgs>? ImageSourceChanged;
    public event EventHandler<TransformPushedEventArgs>? TransformPushed;
    public event EventHandler<TransformPoppedEventArgs>? TransformPopped;
    public event EventHandler<TransformChangedEventArgs>? TransformChanged;

    public global::Com.Davemorrissey.Labs.Subscaleview.SubsamplingScaleImageView? PhotoView
    {
        get; set;
    }

    public RelativeLayout? OverlaysView
    {
        get; set;
    }

    public RelativeLayout? EditorOverlayView
    {
        get; set;
    }

    private MotionView? _motionView;
    /// <summary>
    /// Created lazily, disabled and sized to match the parent; because it is added only on first
    /// access, it sits above every layer that InitView added earlier.
    /// </summary>
    public MotionView MotionView
    {
        get
        {
            if (_motionView != null)
            {
                return _motionView;
            }

            _motionView = new MotionView(Context);
            _motionView.Enabled = false;
            _motionView.LayoutParameters = new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

            AddView(_motionView);

            return _motionView;
        }
    }

    protected IViewableTransformDrawerFactory DrawerFactory { get; } = new ViewableTransformDrawerFactory();
    protected IPluginDrawerFactory PluginDrawersFactory { get; } = new PluginDrawerFactory();

    /// <summary>
    /// Used when Android wraps an existing Java object; it does not call InitView, so the managers
    /// and layers stay null until InitView is called.
    /// </summary>
    protected PhotoEditorView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public PhotoEditorView(Android.Content.Context context) : base(context)
    {
        InitView();
    }

    public PhotoEditorView(Android.Content.Context context, global::Android.Util.IAttributeSet? attrs)
        : base(context, attrs)
    {
        InitView();
    }

    public PhotoEditorView(Android.Content.Context context, global::Android.Util.IAttributeSet? attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
        InitView();
    }

    public PhotoEditorView(Android.Content.Context context, global::Android.Util.IAttributeSet? attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
        InitView();
    }

    public void InitView()
    {
        InitView(false);
    }

    /// <summary>
    /// Layer order matters: RelativeLayout draws later children on top, so the photo is at the
    /// bottom, then OverlaysView, then EditorOverlayView. Calling this again replaces both managers
    /// with new, empty ones.
    /// </summary>
    public void InitView(bool keepPlugin)
    {
        TransformsManager = new PhotoEditorViewTransformsManager(this, new PhotoEditorViewTransformsManager.ActionEvents
        {
            OnTransformPushed = OnTransformPushed,
            OnTransformPopped = OnTransformPopped,
            OnTransformChanged = OnTransformChanged,
        });
        PluginsManager = new PhotoEditorViewPluginsManager(this);
         
        PhotoView = new Com.Davemorrissey.Labs.Subscaleview.SubsamplingScaleImageView(Context);
        PhotoView.SetBackgroundColor(Android.Graphics.Color.Transparent);
        // Quick scale and edition are turned off, and center-crop makes the smallest zoom fill the
        // view.
        PhotoView.QuickScaleEnabled = false;
        PhotoView.SetEditionEnabled(false);
        PhotoView.LayoutParameters = new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
        PhotoView.SetMinimumScaleType(Com.Davemorrissey.Labs.Subscaleview.SubsamplingScaleImageView.ScaleTypeCenterCrop);
        AddView(PhotoView);

        OverlaysView = new RelativeLayout(Context)
        {
            LayoutParameters = new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent)
        };
        AddView(OverlaysView);

        EditorOverlayView = new RelativeLayout(Context)
        {
            LayoutParameters = new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent)
        };
        AddView(EditorOverlayView);
    }

    public void CleanView()
    {
        CleanView(false);
    }

    /// <summary>
    /// Detaches the three layers added by InitView; the managers, the motion view and the image
    /// source are left as they are.
    /// </summary>
    public void CleanView(bool keepPlugin)
    {
        RemoveView(PhotoView);
        RemoveView(OverlaysView);
        RemoveView(EditorOverlayView);
    }

    private IImageSource? _imageSource;
    private EventHandler? _pendingImageLoaded;
    public IImageSource? ImageSource
    {
        get => _imageSource;
        set
        {
            // This is a reference comparison, so assigning the same source again neither reloads
            // the image nor raises an event.
            if (_imageSource == value)
            {
                return;
            }

            // The old source is captured now, while the new one is read from the field when the
            // load finishes.
            var oldImageSource = _imageSource;
            _imageSource = value;
            EventHandler? imageloaded = null;
            // The handler removes itself, so each assignment raises ImageSourceChanged at most
            // once.
            imageloaded = (object? sender, EventArgs args) =>
            {
                PhotoView.ImageLoaded -= imageloaded;
                OnImageSourceChanged(new ImageSourceChangedEventArgs(this, oldImageSource, _imageSource));
            };
            // Only the latest assignment may report: if A is set and then B before A loads, A's
            // handler is removed and B's handler later reports old A, new B.
            if (_pendingImageLoaded != null)
            {
                PhotoView.ImageLoaded -= _pendingImageLoaded;
            }
            _pendingImageLoaded = imageloaded;
            PhotoView.ImageLoaded += imageloaded;
            // A null source is passed on to the image view as null.
            PhotoView.SetImage(_imageSource?.ToSubscaleviewImageSource());
        }
    }

    /// <summary>
    /// Ordered oldest first; assigning pops every current transform and pushes the new ones,
    /// raising an event for each.
    /// </summary>
    public IEnumerable<Transforms.Viewable.Interfaces.IViewableTransform> Transforms
    {
        get => TransformsManager.Transforms;
        set => TransformsManager.Transforms = value;
    }

    public void PushTransform(IViewableTransform transform, bool editing = false)
    {
        TransformsManager.PushTransform(transform, editing);
    }

    public IViewableTransform? PopTransform()
    {
        return TransformsManager.PopTransform();
    }

    public void RemoveTransform(IViewableTransform transform)
    {
        TransformsManager.RemoveTransform(transform);
    }

    public IViewableTransform? EditingTransform
    {
        get => TransformsManager.EditingTransform;
        set => TransformsManager.EditingTransform = value;
    }

    #region Event callers
    /// <summary>
    /// The transform callers run through the delegates wired in InitView, and this one runs from
    /// the ImageSource setter; overriding them in a subclass changes or suppresses the public
    /// events.
    /// </summary>
    protected virtual void OnImageSourceChanged(ImageSourceChangedEventArgs e)
    {
        ImageSourceChanged?.Invoke(this, e);
    }

    protected virtual void OnTransformPushed(TransformPushedEventArgs e)
    {
        TransformPushed?.Invoke(this, e);
    }

    protected virtual void OnTransformPopped(TransformPoppedEventArgs e)
    {
        TransformPopped?.Invoke(this, e);
    }

    protected virtual void OnTransformChanged(TransformChangedEventArgs e)
    {
        TransformChanged?.Invoke(this, e);
    }
    #endregion

    #region Plugins manager

    public IEnumerable<IPlugin> Plugins => PluginsManager.Plugins;

    public void AddPlugin(IPlugin plugin)
    {
        PluginsManager.AddPlugin(plugin);
    }

    public void RemovePlugin(IPlugin plugin)
    {
        PluginsManager.RemovePlugin(plugin);
    }
    #endregion

    public void Accept(IPhotoEditorViewVisitor visitor)
    {
        visitor.Visit(this);
    }
}
