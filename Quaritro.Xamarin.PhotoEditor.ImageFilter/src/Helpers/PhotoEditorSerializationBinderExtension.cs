/*
 * Registers serialization names for the image filter module. It hands the transform serialization
 * binder one dictionary, which pairs a short string name with the filter transform's data struct
 * and with the data struct of each of eleven filters.
 */
using System;
using System.Collections.Generic;
using Quaritro.Xamarin.PhotoEditor.ImageFilter;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public static class PhotoEditorSerializationBinderExtension
    {
        public static void AddImageFilters(
            this PhotoEditorTransformsSerializationBinder photoEditorSerializationBinder)
        {
            // Keys are the nested data struct types, not the filter classes. An indexer-style
            // initializer lets a repeated key overwrite the earlier entry instead of throwing, so
            // each type should appear once.
            photoEditorSerializationBinder.Map(new Dictionary<Type, string>
            {
                [typeof(ImageFilterTransform.TransfromData)] = "ImageFilter",
                [typeof(SepiaImageFilter.ImageFilterData)] = "Sepia",
                [typeof(MonochromeImageFilter.ImageFilterData)] = "Monochrome",
                [typeof(GrayscaleImageFilter.ImageFilterData)] = "Grayscale",
                [typeof(ColorInvertImageFilter.ImageFilterData)] = "ColorInvert",
                [typeof(ColdImageFilter.ImageFilterData)] = "Cold",
                [typeof(WarmImageFilter.ImageFilterData)] = "Warm",
                [typeof(PastelImageFilter.ImageFilterData)] = "Pastel",
                [typeof(VintageImageFilter.ImageFilterData)] = "Vintage",
                [typeof(PolaroidImageFilter.ImageFilterData)] = "Polaroid",
                [typeof(EmbossImageFilter.ImageFilterData)] = "Emboss",
                [typeof(SharpenImageFilter.ImageFilterData)] = "Sharpen",
            });
        }
    }
}
