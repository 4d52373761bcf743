/*
 * Tests that the customization data source turns a two-colour bitmap into a filtered thumbnail
 * through its rotate-crop and text transforms, and that the JSON transform serializer brings three
 * kinds of transform back with their settings. The first test reaches the bitmap only through a
 * small delegate, registers the filter drawer statically, then checks sizes and sample pixels of
 * the result. The second test serializes, deserializes and compares each field.
 */
using System.Drawing;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.ImageFilter;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using SkiaSharp;
using SkiaSharp.Views.Android;
using Xunit;

namespace Postcard.Tests;

public class ImageTransformationsTests
{
    /// <summary>
    /// Delegate the data source calls for its image: the same Source is returned for any requested
    /// size and type, and each call gets a new photo editor.
    /// </summary>
    private class Images : ICustomizationImagesDataSourceDelegate
    {
        public IImageSource Source;
        public IImageSource GetDrawerImageSource(Size size, CustomizationImagesDataSourceType type) => Source;
        public IPhotoEditor GetPhotoEditor() => new PhotoEditor();
    }

    [Fact]
    public void ThumbnailRotatesThenCropsWritesTheTextAndFiltersThePhoto()
    {
        // 40x20: red on the left half, green on the right.
        using var pixels = new SKBitmap(40, 20);
        // The canvas and paint are disposed in this inner block, so drawing ends before the bitmap
        // is converted below.
        using (var canvas = new SKCanvas(pixels))
        using (var green = new SKPaint { Color = SKColors.Lime })
        {
            canvas.Clear(SKColors.Red);
            // Covers x 20 to 39 over the full height, the right half of the 40-pixel-wide bitmap.
            canvas.DrawRect(20, 0, 20, 20, green);
        }
        // The app registers the filter drawer when it starts (PostcardApplication.OnCreate).
        ViewableTransformDrawerFactoryBase.AddStaticDrawer<ImageFilterTransform>(() => new ImageFilterTransformDrawer());
        // The text transform's arguments are text, colour, angle 0, font size 0.5 and centre (0,
        // 0.5), the order the serializer test reads back as Text, Color, Angle, FontSize, Center.
        var dataSource = new CustomizationImagesDataSource
        {
            Delegate = new Images { Source = new BitmapImageSource(pixels.ToBitmap()) },
            Transforms = new List<IViewableTransform>
            {
                // A quarter turn clockwise puts the red left half on top, and the crop keeps the top.
                new CropRotateTransform(90, new RectangleF(0, 0, 1, 0.5f)),
                new DrawTextTransform("W", Color.Black, 0, 0.5f, new PointF(0, 0.5f)),
            }
        };

        // The extra filter transform goes in as its own argument rather than in Transforms; the
        // result is converted to the native bitmap and then to SkiaSharp for pixel reads.
        var thumbnail = dataSource.CreateThumbnail(new Size(20, 20), null, new ImageFilterTransform(new GrayscaleImageFilter()))
            .ToNative().ToSKBitmap();

        Assert.Equal((20, 20), (thumbnail.Width, thumbnail.Height));
        // Grayscale makes red 0.3 x 255 in every channel (green would be 0.59 x 255).
        var top = thumbnail.GetPixel(10, 3);
        // 0.3 x 255 is 76.5; a green pixel would give about 150, so this range shows the crop kept
        // the red half.
        Assert.InRange(top.Red, 72, 80);
        // Equal channels show that grayscale was applied.
        Assert.Equal((top.Red, top.Red), (top.Green, top.Blue));
        // The black text sits in the lower half only.
        Assert.Contains(Enumerable.Range(0, 20 * 10), i => thumbnail.GetPixel(i % 20, 10 + i / 20).Red < 30);
        // Only rows 0 to 8 must stay free of dark pixels; row 9, next to the middle, is left out.
        Assert.DoesNotContain(Enumerable.Range(0, 20 * 9), i => thumbnail.GetPixel(i % 20, i / 20).Red < 30);
    }

    [Fact]
    public void SavedTransformsComeBackWithTheirSettings()
    {
        var serializer = new JsonTransformSerializer();

        var transforms = serializer.Deserialize(serializer.Serialize(new IImageTransform[]
        {
            new CropRotateTransform(90, new RectangleF(0.1f, 0.2f, 0.5f, 0.6f)),
            new ImageFilterTransform(new SepiaImageFilter { Intensity = 0.5f }),
            new DrawTextTransform("Hello", Color.Red, 10, 0.2f, new PointF(0.3f, 0.4f)),
        }));

        var cropRotate = Assert.IsType<CropRotateTransform>(transforms[0]);
        Assert.Equal((90, new RectangleF(0.1f, 0.2f, 0.5f, 0.6f)), (cropRotate.Rotate.Degrees, cropRotate.Crop.NormalizedCropRectF));
        var sepia = Assert.IsType<SepiaImageFilter>(Assert.IsType<ImageFilterTransform>(transforms[1]).Filter);
        Assert.Equal(0.5f, (float)sepia.Intensity);
        var text = Assert.IsType<DrawTextTransform>(transforms[2]);
        // Colours are compared by ToArgb because Color equality also compares whether a colour is
        // named, which a deserialized colour may not be.
        Assert.Equal(("Hello", Color.Red.ToArgb(), 10f, 0.2f, new PointF(0.3f, 0.4f)), (text.Text, text.Color.ToArgb(), text.Angle, text.FontSize, text.Center));
    }
}
