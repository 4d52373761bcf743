// Stand-in for Google Material on this machine: a dialog fragment shown as a sheet from the bottom; its content sits in the sheet frame (id design_bottom_sheet).
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Google.Android.Material.BottomSheet;

public class BottomSheetDialogFragment : DialogFragment
{
    public override Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext());
}

public class BottomSheetDialog : Dialog
{
    public BottomSheetDialog(Context context) : base(context)
    {
    }

    public override void SetContentView(View view)
    {
        var sheet = new FrameLayout(Context) { Id = Context.Resources.GetIdentifier("design_bottom_sheet", "id", Context.PackageName) };
        sheet.AddView(view);
        base.SetContentView(sheet);
    }
}
