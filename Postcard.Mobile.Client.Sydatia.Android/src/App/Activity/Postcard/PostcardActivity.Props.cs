/*
 * Holds the views that InitView looks up by resource id in the postcard layout. The other partial
 * files read them to flip the card, show the message and recipients, drive the step pager and show
 * or hide the next and previous controls.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.ViewPager.Widget;
using Quaritro.Xamarin.PhotoEditor;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public partial class PostcardActivity
{
    /// <summary>
    /// ShowRecto and ShowVerso compare DisplayedChild with the index of the recto and verso
    /// children to decide whether to animate.
    /// </summary>
    private ViewFlipper _card { get; set; }

    private View _postcardRecto { get; set; }

    private View _postcardVerso { get; set; }

    private View _postcardVersoVideo { get; set; }

    private PhotoEditorView _photoEditorView { get; set; }

    private ImageView _qrcode { get; set; }

    private ImageButton _addTextButton { get; set; }

    private ImageButton _addRecipientButton { get; set; }

    private TextView _text { get; set; }

    private TextView _recipientsLabel { get; set; }

    private ViewPager viewPager { get; set; }

    private Group _group_next { get; set; }

    private Button next { get; set; }

    private Group _group_previous { get; set; }

    private Button previous { get; set; }

    private TextView _title { get; set; }
}
