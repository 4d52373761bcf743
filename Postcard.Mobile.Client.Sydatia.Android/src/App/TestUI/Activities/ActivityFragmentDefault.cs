/*
 * Test activity that hosts one fragment chosen at runtime. The "viewModelFragment" intent extra
 * holds a JSON pair of strings: the second item is the fragment's full type name, and the first is
 * handed to the fragment as its "viewmodel" argument.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Activities
{
    [Activity(Label = "ActivityFragmentDefault")]
    public class ActivityFragmentDefault : PostcardActivityBase
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.FragmentDefaultLayout);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            var viewModelDescriptor = JsonConvert.DeserializeObject<Tuple<string, string>>(Intent?.GetStringExtra("viewModelFragment"));
            // The type is looked up only in this activity's own assembly; a name from another
            // assembly is not found.
            var type = GetType().Assembly.GetType(viewModelDescriptor.Item2);

            // CreateInstance needs a public parameterless constructor on the fragment type.
            var fragment = (AndroidX.Fragment.App.Fragment) Activator.CreateInstance(type);
            var bundle = new Bundle();
            bundle.PutString("viewmodel", viewModelDescriptor.Item1);
            fragment.Arguments = bundle;

            var fragmentTransition = SupportFragmentManager.BeginTransaction();
            // The fragment replaces whatever sits in masterframe, which must exist in the layout
            // set above.
            fragmentTransition.Replace(Resource.Id.masterframe, fragment);
            fragmentTransition.Commit();
        }
    }
}
