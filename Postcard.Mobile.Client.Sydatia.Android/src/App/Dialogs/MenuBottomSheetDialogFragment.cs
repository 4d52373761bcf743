/*
 * A bottom sheet that lists menu items and reports the Id of the tapped item. Instantiate
 * serializes the items to JSON in the arguments bundle, and OnCreateView reads them back when
 * MenuItems is not yet set. OnViewCreated sets up a vertical RecyclerView and hands MenuItems to a
 * MenuAdapter. A tap dismisses the sheet and passes the item's Id to Delegate. Delegate is the
 * attaching context when that context implements the interface; OnAttach sets it and OnDetach
 * clears it.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.BottomSheet;
using Java.Lang;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Android.App.Utils;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;

public class MenuBottomSheetDialogFragment : BottomSheetDialogFragment
{
    private RecyclerView RecyclerView { get; set; }

    public IMenuBottomSheetDialogFragmentDelegate Delegate { get; set; }

    MenuAdapter MenuAdapter;

    public List<MenuItemViewModel> MenuItems { get; set; }

    /// <summary>
    /// Items travel as a JSON string in the arguments bundle, so the list can be rebuilt when the
    /// framework creates the fragment itself.
    /// </summary>
    public static MenuBottomSheetDialogFragment Instantiate(Context context, string fname, List<MenuItemViewModel> items)
    {
        var bundle = new Bundle();
        bundle.PutString(nameof(MenuItems), JsonConvert.SerializeObject(items));
        
        // Fragment.Instantiate needs the Java class name, which Class.FromType gives for this
        // managed type, and it sets the bundle as Arguments.
        var bottomSheetMenuFragment = (MenuBottomSheetDialogFragment) Instantiate(context,
            Class.FromType(typeof(MenuBottomSheetDialogFragment)).Name, bundle);

        return bottomSheetMenuFragment;
    }

    public override void OnAttach(Context context)
    {
        base.OnAttach(context);
        // Any Delegate set earlier is overwritten here. A context that does not implement the
        // interface leaves it null, so taps only dismiss the sheet.
        Delegate = context as IMenuBottomSheetDialogFragmentDelegate;
    }
    public override void OnDetach()
    {
        base.OnDetach();
        Delegate = null;
    }

    public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        var view = inflater.Inflate(Resource.Layout.bottom_sheet_menu, container, false);

        // Items are read from the arguments whenever this instance does not hold them yet; the
        // arguments are kept when the framework recreates the fragment.
        if (MenuItems == null)
        {
            MenuItems = JsonConvert.DeserializeObject<List<MenuItemViewModel>>(Arguments?.GetString(nameof(MenuItems)));
        }

        return view;
    }

    public override void OnViewCreated(global::Android.Views.View view, Bundle savedInstanceState)
    {
        this.RecyclerView = view.FindViewById<RecyclerView>(Resource.Id.RecyclerView);
        this.RecyclerView.SetLayoutManager(new LinearLayoutManager(this.RecyclerView.Context) {Orientation = LinearLayoutManager.Vertical});

        this.RecyclerView.HasFixedSize = true;

        this.ConfigureRecyclerViewAdapter();
    }

    private void ConfigureRecyclerViewAdapter()
    {
        // no data available - that case normally occurred
        if (ListUtils.IsEmpty(this.MenuItems))
        {
            return;
        }

        if (this.MenuAdapter == null)
        {
            this.MenuAdapter = new MenuAdapter();
        }

        // Handlers are added each time this method runs, on top of any already on the reused
        // adapter.
        this.MenuAdapter.ItemClicked += (object sender, ItemClickEventArgs args) =>
        {
            // DismissAllowingStateLoss does not throw if the host has already saved its state.
            this.DismissAllowingStateLoss();
            
            // get view position clicked
            int position = args.GetPosition(this.RecyclerView);

            // The position indexes MenuItems, the same list handed to the adapter below, so the Id
            // matches the tapped row.
            Delegate?.OnMenuBottomSheetDialogItemClick(MenuItems[position].Id);
        };

        this.RecyclerView.SetAdapter(this.MenuAdapter);
        MenuAdapter.Items = MenuItems;
    }
}
