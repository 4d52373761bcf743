/*
 * Shows a row of color swatches for text styling, each a CircleColorView inside a FrameLayout.
 * OnCreateViewHolder builds that pair in code, and the holder finds the circle as the frame's
 * first child. Binding copies each item's border color to the stroke and its color to the fill.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker
{
    public class ColorViewAdapter : ListAdapter<AddTextItemViewModel>
    {
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var colorViewHolder = (ColorViewHolder)holder;
            var item = Items[position];

            // ToArgb packs the System.Drawing color into the int that the Android Color
            // constructor takes.
            colorViewHolder.CircleColorView.StrokeColor = new Color(item.BorderColor.ToArgb());
            colorViewHolder.CircleColorView.FillColor = new Color(item.Color.ToArgb());
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var frameLayout = new FrameLayout(parent.Context);
            var layoutParams = new RecyclerView.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            // Margins are raw pixels, 8 on each side, with no density scaling.
            layoutParams.SetMargins(8, 0, 8, 0);
            frameLayout.LayoutParameters = layoutParams;

            var circleColorView = new CircleColorView(parent.Context)
            {
                LayoutParameters = new RecyclerView.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent),
            };

            frameLayout.AddView(circleColorView);

            return new ColorViewHolder(frameLayout);
        }

        private class ColorViewHolder : RecyclerView.ViewHolder
        {
            public readonly CircleColorView CircleColorView;

            public ColorViewHolder(View itemView) : base(itemView)
            {
                // Relies on OnCreateViewHolder adding the circle as child 0; any other layout
                // throws.
                CircleColorView = (((FrameLayout)itemView).GetChildAt(0) as CircleColorView)!;
                if (CircleColorView == null)
                {
                    throw new InvalidOperationException("No circleColorView found");
                }
            }
        }
    }
}
