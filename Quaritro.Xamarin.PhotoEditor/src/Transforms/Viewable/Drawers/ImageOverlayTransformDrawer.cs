/*
 * Shows an image overlay transform as a second PhotoEditorView inside the host's OverlaysView.
 * That view holds the transform's image and sub-transforms and sits at the transform's normalized
 * rectangle, scaled to the host's size. Apply switches off the host while the overlay is shown and
 * keeps what Disapply needs to undo it in SavedData. Start and stop editing only enable or disable
 * the embedded view and set or clear the transform it edits.
 */
using System.Drawing;
using System.Linq;
using System.Numerics;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Java.Lang;
using Math = System.Math;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

public class ImageOverlayTransformDrawer
    : ImageViewableTransformDrawer<PhotoEditorView,
        ImageOverlayTransform,
        ImageOverlayTransformDrawer.SavedData,
        ImageOverlayTransformDrawer.EditingSavedData>
{
    /// <summary>
    /// The cast is direct, so an object that is not this drawer's SavedData throws
    /// InvalidCastException.
    /// </summary>
    public override PhotoEditorView? GetEmbbededPhotoEditorView(object savedData)
    {
        return ((SavedData)savedData).PhotoEditorView;
    }

    protected override SavedData ApplyOnPhotoEditorView(ApplyViewableTransformContext<PhotoEditorView,
        ImageOverlayTransform> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var transform = context.Transform;

        var photoView = photoEditorView.PhotoView;

        // SaveEnabled false keeps Android from saving and restoring this view's state; its content
        // comes from the transform on each apply.
        var crop = new PhotoEditorView(photoEditorView.Context)
        {
            SaveEnabled = false,
        };

        crop.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
        // Disapply puts the old values back. Meanwhile the host and its photo view take no input,
        // and the embedded photo view stays disabled until StartEditing.
        var previousQuickScaleEnabled = photoView.QuickScaleEnabled;
        var previousEnabled = photoEditorView.Enabled;
        photoView.QuickScaleEnabled = false;
        photoEditorView.Enabled = false;
        crop.PhotoView.Enabled = false;

        // A null image source leaves the embedded view's image as it was made.
        IImageSource? result = transform.ImageSource;
        if (result is not null)
        {
            crop.ImageSource = result;
        }

        foreach (var subTransform in transform.Transforms)
        {
            crop.PushTransform(subTransform, false);
        }

        // The normalized rectangle is scaled by the host's size, then rounded. For example, a 1000
        // by 800 host and (0.1, 0.25, 0.5, 0.5) give X 100, Y 200, width 500, height 400.
        var matrix = Matrix3x2.CreateScale(photoEditorView.Width, photoEditorView.Height);
        var rectangleF = transform.NormalizedRect.Transform(matrix);
        var rectangle = global::System.Drawing.Rectangle.Round(rectangleF);

        var param = new RelativeLayout.LayoutParams(rectangle.Width, rectangle.Height)
        {
            TopMargin = rectangle.Top,
            LeftMargin = rectangle.Left,
            Width = rectangle.Width,
            Height = rectangle.Height,
        };

        crop.Id = View.GenerateViewId();
        crop.LayoutParameters = param;

        // Recomputes the rectangle from the host's current size. Only width and height are
        // compared with the present parameters, so new parameters, margins included, are set only
        // when the size changed.
        void OnLayoutChange(object? sender, View.LayoutChangeEventArgs e)
        {
            matrix = Matrix3x2.CreateScale(photoEditorView.Width, photoEditorView.Height);
            rectangleF = transform.NormalizedRect.Transform(matrix);
            rectangle = global::System.Drawing.Rectangle.Round(rectangleF);
          
            if(rectangle.Width == crop.LayoutParameters.Width &&
                rectangle.Height == crop.LayoutParameters.Height)
            {
                return; // No change
            }

            param = new RelativeLayout.LayoutParams(rectangle.Width, rectangle.Height)
            {
                TopMargin = rectangle.Top,
                LeftMargin = rectangle.Left,
                Width = rectangle.Width,
                Height = rectangle.Height,
            };

            crop.LayoutParameters = param;
        }

        // We need to relayout on container LayoutChange, as we need to take into account the image shown size
        photoEditorView.LayoutChange += OnLayoutChange;

        photoEditorView.OverlaysView.AddView(crop);
        // The handler is kept as this same delegate instance so Disapply can unsubscribe it.
        return new SavedData()
        {
            PhotoEditorView = crop,
            LayoutChange = OnLayoutChange,
            PreviousQuickScaleEnabled = previousQuickScaleEnabled,
            PreviousEnabled = previousEnabled,
        };
    }

    protected override void DisapplyPhotoEditorView(DisapplyViewableTransformContext<PhotoEditorView,
        ImageOverlayTransform, SavedData> context)
    {
        var embeddedPhotoEditorView = context.SavedData.PhotoEditorView;

        // Unsubscribing first means later host layouts no longer set parameters on the removed
        // view.
        context.PhotoEditorView.LayoutChange -= context.SavedData.LayoutChange;
        context.PhotoEditorView.OverlaysView.RemoveView(embeddedPhotoEditorView);
        context.PhotoEditorView.PhotoView.QuickScaleEnabled = context.SavedData.PreviousQuickScaleEnabled;
        context.PhotoEditorView.Enabled = context.SavedData.PreviousEnabled;
    }

    protected override EditingSavedData StartEditingPhotoEditorView(StartEditingViewableTransformContext<PhotoEditorView,
        ImageOverlayTransform, SavedData> context)
    {
        var embeddedPhotoEditorView = context.SavedData.PhotoEditorView;
        // FirstOrDefault gives null when the overlay has no sub-transforms, so the view is enabled
        // with nothing being edited.
        var firstTransform = embeddedPhotoEditorView.Transforms.FirstOrDefault();
        embeddedPhotoEditorView.Enabled = true;
        embeddedPhotoEditorView.PhotoView.Enabled = true;
        embeddedPhotoEditorView.EditingTransform = firstTransform;
        // No editing state is needed, since StopEditing works from SavedData alone.
        return new EditingSavedData();
    }

    protected override void StopEditingPhotoEditorView(StopEditingViewableTransformContext<PhotoEditorView, ImageOverlayTransform,
        SavedData, EditingSavedData> context)
    {
        var embeddedPhotoEditorView = context.SavedData.PhotoEditorView;
        embeddedPhotoEditorView.Enabled = false;
        embeddedPhotoEditorView.PhotoView.Enabled = false;
        embeddedPhotoEditorView.EditingTransform = null;
    }

    /// <summary>
    /// What Apply leaves for the other steps: the embedded view, the handler to unsubscribe and the
    /// host's flags to restore.
    /// </summary>
    public class SavedData
    {
        public EventHandler<View.LayoutChangeEventArgs>? LayoutChange { get; set; }
        public PhotoEditorView PhotoEditorView { get; set; } = default!;
        public bool PreviousQuickScaleEnabled { get; set; }
        public bool PreviousEnabled { get; set; }
    }

    public class EditingSavedData
    {
    }
}
