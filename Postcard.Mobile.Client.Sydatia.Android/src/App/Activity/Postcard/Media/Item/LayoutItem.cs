/*
 * List item wrapping a layout template whose editor rectangles the layout holder draws.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    public class LayoutItem : IItem
    {
        public Layout Template { get; set; }
    }
}
