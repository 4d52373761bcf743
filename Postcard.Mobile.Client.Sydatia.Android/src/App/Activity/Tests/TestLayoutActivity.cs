/*
 * Test screen that inflates activity_test_layout and gives its LayoutView a list containing a
 * single rectangle.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.OS;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Tests
{
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar")]
    public class TestLayoutActivity : MvcActivityBase<ReactiveObject>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_test_layout);

            LayoutView layoutView = FindViewById<LayoutView>(Resource.Id.layoutTest);
            // The view receives exactly one RectF, from (0,0) to (1,1), and it is assigned through
            // the RectF property.
            List<RectF> test = new List<RectF> {new RectF(0,0,1,1)};
            layoutView.RectF = test;
        }
    }
}
