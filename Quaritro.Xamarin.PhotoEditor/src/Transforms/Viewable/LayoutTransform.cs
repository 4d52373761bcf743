/*
 * Groups several ImageOverlayTransform slots into one compound transform, usually built from a
 * LayoutModel. Each layout item becomes an overlay at the item's rectangle, with no image source
 * and a single default CropRotateTransform, so a slot renders nothing until a source is set.
 * Serialization goes through the base compound data class. The embedded editor view of one slot is
 * found through the saved data that the view's transforms manager keeps for this layout.
 */
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using System.Drawing;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public class LayoutTransform
        : ViewableCompoundTransform<ImageOverlayTransform, IViewableTransformDrawer>
    {
        #region Constructors

        public LayoutTransform(LayoutModel layoutModel)
            : base(LayoutTransfromFromLayoutModel(layoutModel))
        { }

        public LayoutTransform(LayoutTransform transform)
            : base(transform)
        { }

        public LayoutTransform(IEnumerable<ImageOverlayTransform> transform)
            : base(transform)
        { }

        #endregion

        #region TransformData Class

        public new class TransformData : ViewableCompoundTransformData<LayoutTransform>
        {
            public TransformData() : base() { }

            public TransformData(LayoutTransform transform)
               : base(transform)
            { }

            /// <summary>
            /// Rebuilds each overlay from its data and wraps the overlays in a new layout.
            /// </summary>
            public override LayoutTransform GenerateTransform(List<ITransformData<ImageOverlayTransform>> subDatas)
                => new(subDatas.Select(d => d.GenerateTransform()));
        }

        #endregion

        #region ViewableCompoundTransform Implementation

        /// <summary>
        /// ToList creates the overlays once. Without it, the deferred Select would produce new
        /// overlay objects on every enumeration; with it, each enumeration yields the same
        /// instances.
        /// </summary>
        protected static IEnumerable<ImageOverlayTransform> LayoutTransfromFromLayoutModel(LayoutModel model)
            => model.ItemLayoutModels.Select(itemModel =>
               new ImageOverlayTransform(itemModel.NormalizedPosition.RectangleF,
                   new CropRotateTransform[] { new CropRotateTransform() }))
               .ToList();

        protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
            => drawerFactory.GetTransformDrawer(this);

        #endregion

        #region ICloneable Implementation

        public override object Clone()
            => new LayoutTransform(this);

        #endregion

        #region ITransformData<IImageTransform> Implementation

        public override ITransformData<IImageTransform> Data
            => new TransformData(this);

        #endregion

        #region Public Methods

        /// <summary>
        /// A two-level lookup: the layout's compound saved data yields the slot's entry, and that
        /// entry's SavedData is the overlay's wrapper, which GetPhotoEditorView then unwraps.
        /// </summary>
        public IPhotoEditorView GetImageOverlayTransformPhotoEditorView(IPhotoEditorView photoEditorView, ImageOverlayTransform imageOverlayTransform)
        {
            var savedData = photoEditorView.TransformsManager().GetSavedData(this) as Interfaces.ICompoundSavedData;

            Entry.ViewableTransformEntry transformEntry = (Entry.ViewableTransformEntry)GetSavedDataOfSubTransform(savedData, imageOverlayTransform)!;

            return imageOverlayTransform.GetPhotoEditorView(photoEditorView.DrawerFactory(), transformEntry.SavedData);
        }

        #endregion
    }
}
