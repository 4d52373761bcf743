/*
 * Describes a layout as a list of items, each holding a normalized rectangle. The copy
 * constructors and Clone make deep copies: every item is cloned, and every item clones its
 * RectModel, so editing a copy leaves the source untouched.
 */
namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public class LayoutModel : ICloneable
    {
        #region Constructors

        public LayoutModel()
        {
            ItemLayoutModels = new List<ItemLayoutModel>();
        }

        public LayoutModel(LayoutModel layoutModel)
        {
            ItemLayoutModels = layoutModel.ItemLayoutModels
                .Select(i => (ItemLayoutModel)i.Clone())
                .ToList();
        }

        #endregion

        #region Public Properties

        public List<ItemLayoutModel> ItemLayoutModels { get; set; }

        #endregion

        #region ICloneable Implementation

        public Object Clone()
            => new LayoutModel(this);

        #endregion

    }

    public class ItemLayoutModel : ICloneable
    {
        #region Constructor

        /// <summary>
        /// Defaults to a new RectModel, whose rectangle is all zeros.
        /// </summary>
        public ItemLayoutModel()
            : this(new RectModel()) { }

        protected ItemLayoutModel(ItemLayoutModel itemLayoutModel)
        {
            NormalizedPosition = (RectModel)itemLayoutModel.NormalizedPosition.Clone();
        }

        public ItemLayoutModel(RectModel normalizedPosition)
        {
            NormalizedPosition = normalizedPosition;
        }

        #endregion

        #region Public Properties

        public RectModel NormalizedPosition { get; set; }

        #endregion

        #region ICloneable Implementation

        public Object Clone()
            => new ItemLayoutModel(this);

        #endregion
    }
}
