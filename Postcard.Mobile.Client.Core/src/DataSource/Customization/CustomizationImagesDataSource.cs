/*
 * Builds preview thumbnails by replaying the stored transform list through a photo editor obtained
 * from the delegate. A caller can preview a variant by naming a transform type to leave out and
 * passing a transform to add; both changes last only for the call, after which Transforms is
 * restored. The delegate supplies both the editor and the source bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Postcard.Mobile.Client.Core.DataSource.Customization
{
    public class CustomizationImagesDataSource
    {
        private CustomizationImagesDataSourceType _customizationImagesDataSourceType = CustomizationImagesDataSourceType.Others;
        public CustomizationImagesDataSourceType CustomizationImagesDataSourceType
        {
            get { return _customizationImagesDataSourceType; }
            set { _customizationImagesDataSourceType = value; }
        }

        public List<IViewableTransform> Transforms { get; set; }

        /// <summary>
        /// Held weakly so this data source does not keep its delegate alive; the getter returns
        /// null once the target has been collected.
        /// </summary>
        private WeakReference<ICustomizationImagesDataSourceDelegate> _weakDelegate;
        public ICustomizationImagesDataSourceDelegate Delegate
        {
            get
            {
                ICustomizationImagesDataSourceDelegate del = null;
                _weakDelegate.TryGetTarget(out del);
                return del;
            }
            set => _weakDelegate = new WeakReference<ICustomizationImagesDataSourceDelegate>(value);
        }

        //we create a bitmap with the modified transform and we apply again the current transforms
        public IBitmap CreateThumbnail(Size size, Type viewableTransformType = null, IViewableTransform transformToAdd = null)
        {
            IViewableTransform filt = null;
            var filtIndex = -1;
            if (viewableTransformType != null)
            {
                // Matches the exact runtime type only, so subclasses are not found, and only the
                // first match is taken out.
                filt = Transforms.FirstOrDefault(t => t.GetType() == viewableTransformType);

                if (filt != null)
                {
                    filtIndex = Transforms.IndexOf(filt);
                    Transforms.Remove(filt);
                }
            }

            if (transformToAdd != null)
            {
                Transforms.Add(transformToAdd);
            }

            var editor = Delegate.GetPhotoEditor();

            foreach (var transform in Transforms)
            {
                editor.AddTransform(transform);
            }

            //we ensure we remove after to not apply filter on front
            if (transformToAdd != null)
            {
                Transforms.Remove(transformToAdd);
            }

            if (filt != null)
            {
                // Example: with Transforms [A, F, B], F's type and a new G, F is removed from
                // index 1 and G appended, the editor receives A, B, G, then G is removed and F
                // reinserted at index 1, restoring [A, F, B].
                Transforms.Insert(filtIndex, filt);
            }

            // Placed at index 1 of the editor's list, after the transforms queued above.
            editor.InsertTransformAt(new CropRotateTransform(), 1); //Special case, we need to apply crop and rotate
            var bitmapSource = Delegate.GetDrawerImageSource(size, CustomizationImagesDataSourceType);

            var image = editor.ApplyTransformsOnImage(bitmapSource);
            return image;
        }
    }
}
