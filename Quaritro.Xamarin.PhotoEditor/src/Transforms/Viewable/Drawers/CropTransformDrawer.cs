/*
 * Keeps a SubsamplingScaleImageView's zoom and pan in step with a CropTransform's normalized crop
 * rectangle, where 0,0-1,1 spans the whole source image. Applying turns the rectangle into a scale
 * and a center and sets them on the view. This happens at once if the view is ready, or otherwise
 * from its ready and loaded events. Editing turns on interaction, and once the view has been quiet
 * for 100 ms it turns the view's current scale and center back into a rectangle on the transform.
 * The handlers are kept in SavedData and EditingSavedData so the matching Disapply and StopEditing
 * calls can detach them.
 */
using System.Drawing;
using Android.Views;
using Com.Davemorrissey.Labs.Subscaleview;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Microsoft.Maui.ApplicationModel;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

using Timer = System.Threading.Timer;
using TimerCallback = System.Threading.TimerCallback;

public class CropTransformDrawer
    : ViewableTransformDrawer<PhotoEditorView,
        CropTransform,
        CropTransformDrawer.SavedData,
        CropTransformDrawer.EditingSavedData>
{
    protected override SavedData ApplyOnPhotoEditorView(ApplyViewableTransformContext<PhotoEditorView, CropTransform> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var photoView = photoEditorView.PhotoView;
        var transform = context.Transform;

        var result = new SavedData();
        // Both handlers read NormalizedCropRectF when the event fires, not when they are created,
        // so they apply whatever rectangle the transform holds at that moment.
        result.ImageReady = (_, _) =>
        {
            var scale = ScaleFromNormalizedCropRect(transform.NormalizedCropRectF, photoView);
            var center = CenterFromNormalizedCropRect(transform.NormalizedCropRectF, photoView);
            photoView.SetScaleAndCenter(scale, center.ToAndroidPointF());
        };
        result.ImageLoaded = (_, _) =>
        {
            var scale = ScaleFromNormalizedCropRect(transform.NormalizedCropRectF, photoView);
            var center = CenterFromNormalizedCropRect(transform.NormalizedCropRectF, photoView);
            photoView.SetScaleAndCenter(scale, center.ToAndroidPointF());
        };

        // When the view is already ready, the scale and center are set now; otherwise the same
        // work is deferred to the view's ready and loaded events.
        if (photoView.IsReady)
        {
            var scale = ScaleFromNormalizedCropRect(transform.NormalizedCropRectF, photoView);
            var center = CenterFromNormalizedCropRect(transform.NormalizedCropRectF, photoView);
            photoView.SetScaleAndCenter(scale, center.ToAndroidPointF());
        }
        else
        {
            photoView.ImageReady += result.ImageReady;
            photoView.ImageLoaded += result.ImageLoaded;
        }

        return result;
    }

    protected override void DisapplyPhotoEditorView(DisapplyViewableTransformContext<PhotoEditorView,
        CropTransform, SavedData> context)
    {
        var photoView = context.PhotoEditorView.PhotoView;
        var savedData = context.SavedData;

        // The handlers are stored even when the view was ready at apply time, so this detaches
        // whatever ApplyOnPhotoEditorView created.
        if (savedData.ImageReady is not null)
        {
            photoView.ImageReady -= savedData.ImageReady;
        }

        if (savedData.ImageLoaded is not null)
        {
            photoView.ImageLoaded -= savedData.ImageLoaded;
        }
    }

    protected override EditingSavedData StartEditingPhotoEditorView(
        StartEditingViewableTransformContext<PhotoEditorView, CropTransform, SavedData> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var photoView = photoEditorView.PhotoView;
        photoEditorView.PhotoView.SetEditionEnabled(true);

        // Captured by the handler below and shared across its calls, so each change can cancel the
        // pending write-back from the previous one.
        Timer? debounceTimer = null;
        var result = new EditingSavedData();
        result.ImageChanged = (_, _) =>
        {
            // Disposing the old timer and starting a one-shot timer (due in 100 ms, period -1
            // means no repeat) debounces gestures: only a change followed by 100 ms without
            // another change updates the transform.
            debounceTimer?.Dispose();
            debounceTimer = new Timer(_ =>
            {
                // The timer callback runs on a thread-pool thread, so reading the view and writing
                // the transform are marshalled to the main thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Without a center no rectangle can be derived, so the transform keeps its
                    // previous rectangle.
                    if (photoView.Center is null)
                    {
                        return;
                    }

                    var newRect = NormalizedCropRectFromScaleAndCenter(photoView);
                    context.Transform.NormalizedCropRectF = newRect; ;
                });
            }, null, TimeSpan.FromMilliseconds(100), TimeSpan.FromMilliseconds(-1));
        };

        photoView.ImageChanged += result.ImageChanged;
        return result;
    }

    protected override void StopEditingPhotoEditorView(StopEditingViewableTransformContext<PhotoEditorView, CropTransform, SavedData,
        EditingSavedData> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var photoView = photoEditorView.PhotoView;
        photoEditorView.PhotoView.SetEditionEnabled(false);

        // The removal only matches if this is the same delegate instance that
        // StartEditingPhotoEditorView attached.
        photoView.ImageChanged -= context.EditingSavedData.ImageChanged;
    }

    /// <summary>
    /// Chooses the zoom at which the crop region fits inside the view: each axis gives view pixels
    /// per source pixel, and the smaller one wins. Example: view 1000x800, source 4000x3000, crop
    /// 0.5x0.5 gives 1000/0.5/4000 = 0.5 and 800/0.5/3000 ≈ 0.533, so 0.5 is returned and the crop
    /// fills the width.
    /// </summary>
    private static float ScaleFromNormalizedCropRect(RectangleF normalizedCropRect, 
        int srcWidth, int srcHeight, int viewWidth, int viewHeight)
    {
        var w = normalizedCropRect.Width;
        var h = normalizedCropRect.Height;
        var scalex = viewWidth / w / ((float)srcWidth);
        var scaley = viewHeight / h / ((float)srcHeight);
        return Math.Min(scalex, scaley);
    }

    private static float ScaleFromNormalizedCropRect(RectangleF normalizedCropRect,
        SubsamplingScaleImageView v)
    {

        // At an orientation of 90 or 270 degrees the displayed image has its sides swapped, so
        // source width and height are exchanged before fitting.
        var portraitScaleAdjustment = v.Orientation % 180 == 90;
        var imageWidth = portraitScaleAdjustment ? v.SHeight : v.SWidth;
        var imageHeight = portraitScaleAdjustment ? v.SWidth : v.SHeight;
        return ScaleFromNormalizedCropRect(normalizedCropRect, imageWidth, imageHeight,
            v.MeasuredWidth, v.MeasuredHeight);
    }

    /// <summary>
    /// Maps the rectangle's normalized center to source pixels; e.g. a rect at 0.25,0.25 of size
    /// 0.5x0.5 has center 0.5,0.5, which on a 4000x3000 source is 2000,1500.
    /// </summary>
    private static PointF CenterFromNormalizedCropRect(RectangleF normalizedCropRect,
        int srcWidth, int srcHeight)
    {
        var center = new PointF()
        {
            X = normalizedCropRect.CenterX() * srcWidth,
            Y = normalizedCropRect.CenterY() * srcHeight
        };

        return center;
    }

    private static PointF CenterFromNormalizedCropRect(RectangleF normalizedCropRect,
        SubsamplingScaleImageView v)
    {
        // Uses the same side swap as the scale overload, so scale and center refer to the same
        // oriented image.
        var portraitScaleAdjustment = v.Orientation % 180 == 90;
        var imageWidth = portraitScaleAdjustment ? v.SHeight : v.SWidth;
        var imageHeight = portraitScaleAdjustment ? v.SWidth : v.SHeight;
        return CenterFromNormalizedCropRect(normalizedCropRect, imageWidth, imageHeight);
    }

    /// <summary>
    /// Inverse of the two conversions above. The visible span is the view size divided by scale,
    /// normalized by the source size, centred on the normalized center. Example: scale 0.5, view
    /// 1000x800, source 4000x3000, center 2000,1500 gives width 0.5 and height ≈ 0.533, so the rect
    /// is ≈ (0.25, 0.233, 0.5, 0.533).
    /// </summary>
    public static RectangleF NormalizedCropRectFromScaleAndCenter(float scale,
        PointF center, int srcWidth, int srcHeight, int viewWidth, int viewHeight)
    {
        // Our scale and center are for a 0,0-1,1 normalized crop rect.
        // This means the center is indepdent of the scale so we don't have to perform a complicated
        // computation with the viewWodth,viewHeight to determine the normalized crop rect.

        RectangleF result = default;
        var cropWidth = (double)viewWidth / scale / srcWidth;
        var cropHeight = (double)viewHeight / scale / srcHeight;
        var x = center.X / srcWidth;
        var y = center.Y / srcHeight;
        result.X = (float)(x - cropWidth / 2);
        result.Y = (float)(y - cropHeight / 2);
        result.Width = (float)cropWidth;
        result.Height = (float)cropHeight;
        // Clips the rectangle to the image, e.g. when zoomed out so far that the view shows more
        // than the whole source; a rectangle wholly outside the unit square becomes empty.
        result.Intersect(new RectangleF(0,0,1,1));
        return result;
    }

    public static RectangleF NormalizedCropRectFromScaleAndCenter(SubsamplingScaleImageView v)
    {
        // The editing handler only calls this after checking that Center is not null; the side
        // swap matches the forward conversions.
        var portraitScaleAdjustment = v.Orientation % 180 == 90;
        var imageWidth = portraitScaleAdjustment ? v.SHeight : v.SWidth;
        var imageHeight = portraitScaleAdjustment ? v.SWidth : v.SHeight;
        return NormalizedCropRectFromScaleAndCenter(v.Scale, v.Center.ToSystemDrawingPointF(),
            imageWidth, imageHeight, v.MeasuredWidth, v.MeasuredHeight);
    }

    /// <summary>
    /// Handlers created by ApplyOnPhotoEditorView, kept so DisapplyPhotoEditorView removes the same
    /// delegate instances.
    /// </summary>
    public class SavedData
    {
        public EventHandler? ImageReady { get; set; }
        public EventHandler? ImageLoaded { get; set; }
    }

    /// <summary>
    /// Holds the ImageChanged handler that StopEditingPhotoEditorView detaches.
    /// </summary>
    public class EditingSavedData
    {
        public EventHandler? ImageChanged { get; set; }
    }
}
