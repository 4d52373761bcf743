/*
 * Drives a RecyclerView of media entries (photos, videos, layout templates or overlays),
 * optionally preceded by one special leading entry. When FirstItemType is an import type or
 * BlankOverlay, position 0 shows ImportItem and every later position maps to MediaStoreItems at
 * position minus one; otherwise positions map one to one. GetItemViewType returns a MediaType as
 * the view type, and OnCreateBindedViewHolder builds the matching holder, wiring Glide loading and
 * click handling into it. A click moves the single selected position, refreshes the old and new
 * rows so their markers update, and raises ItemClicked with the clicked entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Resource.Drawable;
using Bumptech.Glide.Request;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media
{
    public class MediaObservableAdapter: BindedObservableAdapter
    {
        /// <summary>
        /// Adapter position of the selected row, counting the leading entry. It starts at 0, so the
        /// first row shows as selected until a click.
        /// </summary>
        private int _selectedItem;

        private List<IItem> _mediaStoreItems = new List<IItem>();

        public event EventHandler<ItemClickArgs> ItemClicked;

        public MediaType FirstItemType { get; set; }

        public MediaType AdapterType { get; set; }

        public List<IItem> MediaStoreItems
        {
            get => _mediaStoreItems;
            set
            {
                // Assigning a new list triggers a full refresh; editing the current list in place
                // sends no notification from here.
                _mediaStoreItems = value;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Called each time an overlay or blank overlay row is created to fix its height, so it
        /// must be set before those rows appear.
        /// </summary>
        public Func<int> ItemsHeight { get; set; }

        public Func<int> ItemsWidth { get; set; }

        /// <summary>
        /// Bound at position 0, into the holder chosen by FirstItemType, only when a leading entry
        /// is in use.
        /// </summary>
        public IItem ImportItem { get; set; }
        
        public override int ItemCount
        {
            get
            {
                if (!HasFirstImportItem())
                {
                    return MediaStoreItems.Count;
                }

                // One extra row for the leading entry: 5 media items give a count of 6.
                return MediaStoreItems.Count + 1;
            }
        }

        public override IBindedViewHolder OnCreateBindedViewHolder(ViewGroup parent, int viewType)
        {
            // The view type integer is the MediaType from GetItemViewType. Both import types share
            // one holder, and any unlisted value throws.
            switch ((MediaType)viewType)
            {
                case MediaType.ImportVideo:
                case MediaType.ImportPhoto:
                    return CreateImportItemViewHolder(parent);
                case MediaType.Photo:
                    return CreatePhotoItemViewHolder(parent);
                case MediaType.Video:
                    return CreateVideoItemViewHolder(parent);
                case MediaType.Layout:
                    return CreateLayoutItemViewHolder(parent);
                case MediaType.Overlay:
                    return CreateOverlayItemViewHolder(parent);
                case MediaType.BlankOverlay:
                    return CreateBlankOverlayItemViewHolder(parent);
                default:
                    throw new ArgumentOutOfRangeException(nameof(viewType));
            }
        }

        private IBindedViewHolder CreateBlankOverlayItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.OverlayLayout, parent, false);
            // The height is taken from ItemsHeight when the row is created, not on each bind, so a
            // recycled row keeps its creation-time height.
            itemView.LayoutParameters.Height = ItemsHeight();

            var holder = new BlankOverlayItemViewHolder(itemView);

            itemView.Click += (sender, args) =>
            {
                // The position is read when the click happens, not captured now, because the
                // holder can later be bound to another position.
                OnItemClicked(() => holder.AdapterPosition);
            };

            return holder;
        }

        private IBindedViewHolder CreateOverlayItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.OverlayLayout, parent, false);
            itemView.LayoutParameters.Height = ItemsHeight();

            var holder = new OverlayItemViewHolder(itemView, (path, view) =>
            {
                Glide.With(parent.Context)
                    .Load(path)
                    .Apply(RequestOptions.CenterCropTransform())
                    .Transition(DrawableTransitionOptions.WithCrossFade())
                    .Into(view);
                
                // The delegate's return value is never used, so null is returned.
                return null;
            });

            itemView.Click += (sender, args) =>
            {
                OnItemClicked(() => holder.AdapterPosition);
            };

            return holder;
        }

        private IBindedViewHolder CreateLayoutItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.PhotoLayout_Item, parent, false);

            var holder = new LayoutItemViewHolder(itemView);

            // The click is attached to the layout view inside the row rather than to the row
            // itself.
            holder.LayoutView.Click += (sender, args) =>
            {
                OnItemClicked(() => holder.AdapterPosition);
            };

            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The row is marked selected before binding so the holders can copy that state onto
            // their marker view.
            holder.ItemView.Selected = _selectedItem == position;
            base.OnBindViewHolder(holder, position);
        }

        public override void OnBindViewHolder(IBindedViewHolder holder, int position)
        {
            holder.OnBind(GetItem(position));
        }

        private VideoMediaItemViewHolder CreateVideoItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.VideoLayout_Item, parent, false);

            var holder = new VideoMediaItemViewHolder(itemView, (file, view) =>
            {
                // Loaded by absolute path string, whereas the photo holder passes the File itself
                // to Glide.
                Glide.With(parent.Context)
                    .Load(file.AbsolutePath)
                    .Apply(RequestOptions.CenterCropTransform())
                    .Transition(DrawableTransitionOptions.WithCrossFade())
                    .Into(view);
                
                return null;
            });

            itemView.Click += (sender, args) =>
            {
                OnItemClicked(() => holder.AdapterPosition);
            };

            return holder;
        }

        private PhotoMediaItemViewHolder CreatePhotoItemViewHolder(ViewGroup parent)
        {
            // Photo rows use the same VideoLayout_Item layout as video rows; the photo holder
            // never writes its duration text view.
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.VideoLayout_Item, parent, false);

            var holder = new PhotoMediaItemViewHolder(itemView, (file, view) =>
            {
                Glide.With(parent.Context)
                    .Load(file)
                    .Apply(RequestOptions.CenterCropTransform())
                    .Transition(DrawableTransitionOptions.WithCrossFade())
                    .Into(view);

                return null;
            });

            itemView.Click += (sender, args) =>
            {
                OnItemClicked(() => holder.AdapterPosition);
            };

            return holder;
        }

        private ImportItemViewHolder CreateImportItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ImportLayout_Item, parent, false);
            var holder = new ImportItemViewHolder(itemView);

            itemView.Click += (sender, args) =>
            {
                OnItemClicked(() => holder.AdapterPosition);
            };

            return holder;
        }

        private IItem GetItem(int position)
        {
            if (!HasFirstImportItem())
            {
                // ElementAt on a List indexes directly, so an out-of-range position throws.
                return MediaStoreItems.ElementAt(position);
            }

            if (position == 0)
            {
                return ImportItem;
            }

            // For example, position 3 with a leading entry reads MediaStoreItems[2].
            return MediaStoreItems.ElementAt(RecalculateItemPosition(position));
        }

        private bool HasFirstImportItem()
        {
            // BlankOverlay occupies the leading slot in the same way as the two import types.
            return FirstItemType == MediaType.ImportPhoto || FirstItemType == MediaType.ImportVideo || FirstItemType == MediaType.BlankOverlay;
        }

        /// <summary>
        /// Converts an adapter position to a MediaStoreItems index when a leading entry exists: 0
        /// stays 0 (the leading entry itself) and n becomes n - 1.
        /// </summary>
        public int RecalculateItemPosition(int position)
        {
            if (!HasFirstImportItem())
            {
                return position;
            }

            if (position != 0)
            {
                position--;
            }

            return position;
        }

        public override long GetItemId(int position)
        {
            // The position itself serves as the id, so ids shift when rows are inserted before a
            // row.
            return position;
        }

        public override int GetItemViewType(int position)
        {
            if(!HasFirstImportItem())
            {
                return (int)AdapterType;
            }

            if (position == 0)
            {
                return (int)FirstItemType;
            }

            return (int)AdapterType;
        }

        protected virtual void OnItemClicked(Func<int> position)
        {
            var clickedPosition = position();
            // AdapterPosition is negative (NO_POSITION) while the holder has no bound position,
            // such as during removal, and such clicks are ignored.
            if (clickedPosition < 0)
            {
                return;
            }

            var lastItem = _selectedItem;
            _selectedItem = clickedPosition;
            // Both rows are rebound so OnBindViewHolder can move the Selected flag; clicking the
            // already selected row notifies it twice.
            NotifyItemChanged(lastItem);
            NotifyItemChanged(_selectedItem);
            // The entry is looked up with the leading-entry offset, so a click at position 0
            // reports ImportItem when one is in use.
            ItemClicked?.Invoke(this, new ItemClickArgs
            {
                Item = GetItem(clickedPosition)
            });
        }
    }

    public class ItemClickArgs: EventArgs
    {
        public IItem Item { get; set; }
    }
}
