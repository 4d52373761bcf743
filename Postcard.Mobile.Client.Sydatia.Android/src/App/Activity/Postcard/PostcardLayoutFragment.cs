/*
 * Shows the available layout templates as a two-column grid and sends the tapped template to the
 * view model's layout command. The list is built once from ViewModel.Layouts when the view is
 * created, so ViewModel must already be assigned by then. After the view exists, the fragment may
 * run the same command with the default layout without waiting for a tap.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ReactiveUI.AndroidX;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Tools;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    public class PostcardLayoutFragment : ReactiveFragment<PostcardLayoutViewModel>
    {
        private CrossPlateformResourcesHelper _resourceHelper;
        protected CrossPlateformResourcesHelper ResourceHelper => _resourceHelper ?? (_resourceHelper = new CrossPlateformResourcesHelper());

        private RecyclerView _recyclerView { get; set; }
        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            global::Android.Views.View view = inflater.Inflate(Resource.Layout.fragment_postcard_layout, container, false);

            //Views
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.fragment_postcard_layout_recyclerView);
            var adapter = new MediaObservableAdapter
            {
                AdapterType = MediaType.Layout,
                FirstItemType = MediaType.none,
                MediaStoreItems = GetLayoutItems()
            };
            adapter.ItemClicked += (sender, args) =>
            {
                // Items that are not a LayoutItem are ignored. In ReactiveUI, Execute returns a
                // cold observable, so Subscribe is what actually runs the command; the
                // null-conditional skips the call when the command is not set.
                if (args.Item is LayoutItem layoutItem)
                    ViewModel.LayoutClickCommand?.Execute(layoutItem.Template).Subscribe();
            };
            _recyclerView.SetAdapter(adapter);
            _recyclerView.SetLayoutManager(new GridLayoutManager(Context, 2, GridLayoutManager.Vertical, false));

            return view;
        }

        public override void OnViewCreated(global::Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // When the view model asks for it, the default layout is selected as though the user
            // had tapped it.
            if (ViewModel.ShouldSelectDefaultLayoutAndNextStep)
                ViewModel.LayoutClickCommand.Execute(ViewModel.DefaultLayout).Subscribe();
        }

        #region Private Methods

        private List<IItem> GetLayoutItems()
        {
            var items = new List<IItem>();
            // Each template is wrapped in a LayoutItem in the view model's order; an empty Layouts
            // gives an empty grid.
            items.AddRange(ViewModel.Layouts.Select(l => new LayoutItem { Template = l }));

            return items;
        }

        #endregion
    }
}
