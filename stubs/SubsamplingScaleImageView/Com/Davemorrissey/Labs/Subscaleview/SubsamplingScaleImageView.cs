// Stand-in for Subsampling Scale Image View on this machine: shows one decoded image turned by its orientation, at a scale (view pixels per image pixel) around a centre (in image pixels); while edition is enabled a finger pans it.
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Com.Davemorrissey.Labs.Subscaleview;

public class SubsamplingScaleImageView : View
{
    public const int ScaleTypeCenterInside = 1;
    public const int ScaleTypeCenterCrop = 2;

    private Bitmap bitmap;
    private ImageViewState pendingState;
    private int minimumScaleType = ScaleTypeCenterInside;
    private bool editionEnabled;
    private PointF center;
    private int orientation;
    private float lastX;
    private float lastY;
    private bool moved;

    public SubsamplingScaleImageView(Context context) : base(context)
    {
    }

    public SubsamplingScaleImageView(Context context, IAttributeSet attr) : base(context, attr)
    {
    }

    // Raised once the view has a size and an image: first ImageReady, then ImageLoaded.
    public event EventHandler ImageReady;

    public event EventHandler ImageLoaded;

    // Raised as a finger pans the image.
    public event EventHandler ImageChanged;

    public bool QuickScaleEnabled { get; set; } = true;

    // Clockwise degrees: 0, 90, 180 or 270. Turning a shown image starts it again at the minimum scale, centred.
    public int Orientation
    {
        get => orientation;
        set
        {
            orientation = value;
            if (IsReady)
            {
                Scale = MinScale();
                center = new PointF(SWidth / 2f, SHeight / 2f);
            }
        }
    }

    // The image's own width and height, whatever the orientation.
    public int SWidth { get; private set; }

    public int SHeight { get; private set; }

    public float Scale { get; private set; }

    // The image point at the view's centre; null until the view is ready.
    public PointF Center => IsReady ? new PointF(center.X, center.Y) : null;

    public bool IsReady { get; private set; }

    public bool IsImageLoaded { get; private set; }

    public ImageViewState State => IsReady ? new ImageViewState(Scale, new PointF(center.X, center.Y), Orientation) : null;

    public void SetMinimumScaleType(int scaleType) => minimumScaleType = scaleType;

    public void SetEditionEnabled(bool enabled) => editionEnabled = enabled;

    public void SetImage(ImageSource imageSource) => SetImage(imageSource, null);

    // Shows the image, restoring state once ready when one is given. The bitmap shown before is recycled.
    public void SetImage(ImageSource imageSource, ImageViewState state)
    {
        var previous = bitmap;
        bitmap = imageSource.Bitmap ?? Decode(imageSource.Uri);
        if (previous != null && previous != bitmap)
        {
            previous.Recycle();
        }

        IsReady = false;
        IsImageLoaded = false;
        pendingState = state;
        SWidth = bitmap?.Width ?? 0;
        SHeight = bitmap?.Height ?? 0;
        Ready();
    }

    // Before the view is ready, the scale and centre wait for it. The scale is kept at least the minimum scale type's.
    public void SetScaleAndCenter(float scale, PointF sCenter)
    {
        if (!IsReady)
        {
            pendingState = new ImageViewState(scale, sCenter, Orientation);
            return;
        }

        Scale = System.Math.Max(scale, MinScale());
        center = new PointF(sCenter.X, sCenter.Y);
    }

    protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
    {
        base.OnSizeChanged(w, h, oldw, oldh);
        Ready();
    }

    protected override void OnDraw(Canvas canvas)
    {
        if (!IsReady)
        {
            return;
        }

        using var paint = new Paint(PaintFlags.FilterBitmap);
        canvas.Save();
        canvas.Translate(Width / 2f, Height / 2f);
        canvas.Rotate(Orientation);
        canvas.Scale(Scale, Scale);
        canvas.Translate(-center.X, -center.Y);
        canvas.DrawBitmap(bitmap, 0, 0, paint);
        canvas.Restore();
    }

    // A tap (no move between the finger's down and up) clicks the view, as its gesture detector confirms a single tap whether or not the view is enabled.
    public override bool OnTouchEvent(MotionEvent e)
    {
        moved = e.ActionMasked == MotionEventActions.Move || (moved && e.ActionMasked != MotionEventActions.Down);
        if (e.ActionMasked == MotionEventActions.Up && !moved && PerformClick())
        {
            return true;
        }

        if (!editionEnabled || !IsReady || !Enabled)
        {
            return base.OnTouchEvent(e);
        }

        if (e.ActionMasked == MotionEventActions.Move)
        {
            // The finger's move on screen, turned back by the orientation into image pixels; the image follows the finger.
            var radians = Orientation * System.Math.PI / 180;
            float dx = e.GetX() - lastX, dy = e.GetY() - lastY;
            var imageDx = (float)(dx * System.Math.Cos(radians) + dy * System.Math.Sin(radians));
            var imageDy = (float)(-dx * System.Math.Sin(radians) + dy * System.Math.Cos(radians));
            center = new PointF(center.X - imageDx / Scale, center.Y - imageDy / Scale);
            ImageChanged?.Invoke(this, EventArgs.Empty);
        }

        lastX = e.GetX();
        lastY = e.GetY();
        return true;
    }

    private void Ready()
    {
        if (IsReady || bitmap == null || Width == 0 || Height == 0)
        {
            return;
        }

        var state = pendingState;
        pendingState = null;
        orientation = state?.Orientation ?? orientation;
        Scale = System.Math.Max(state?.Scale ?? 0, MinScale());
        center = state?.Center is { } stateCenter ? new PointF(stateCenter.X, stateCenter.Y) : new PointF(SWidth / 2f, SHeight / 2f);
        IsReady = true;
        ImageReady?.Invoke(this, EventArgs.Empty);
        IsImageLoaded = true;
        ImageLoaded?.Invoke(this, EventArgs.Empty);
    }

    // The scale at which the turned image fills the view (center crop) or fits inside it (center inside).
    private float MinScale()
    {
        var turned = Orientation % 180 == 90;
        var scaleX = (float)Width / (turned ? SHeight : SWidth);
        var scaleY = (float)Height / (turned ? SWidth : SHeight);
        return minimumScaleType == ScaleTypeCenterCrop ? System.Math.Max(scaleX, scaleY) : System.Math.Min(scaleX, scaleY);
    }

    // An asset URI reads the app's assets folder; any other goes through the content resolver. Null when it cannot be decoded.
    private Bitmap Decode(Android.Net.Uri uri)
    {
        const string assetPrefix = "/android_asset/";
        var path = uri.Path;
        if (path != null && path.StartsWith(assetPrefix))
        {
            return BitmapFactory.DecodeFile(System.IO.Path.Combine(AppContext.BaseDirectory, "assets", path[assetPrefix.Length..]));
        }

        try
        {
            using var stream = (Context ?? Application.Context).ContentResolver.OpenInputStream(uri);
            return BitmapFactory.DecodeStream(stream);
        }
        catch (IOException)
        {
            return null;
        }
    }
}
