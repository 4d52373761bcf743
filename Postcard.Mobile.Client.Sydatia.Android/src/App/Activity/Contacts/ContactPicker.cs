/*
 * Picks a list of recipients by opening the contact list activity for a result. Pick builds the
 * intent, adds any prefilled recipients together with CardId, then starts the activity. OnOk reads
 * the returned recipients back out of the result intent, and OnCanceled reports a cancellation.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using System.Collections.Generic;
using Android.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;

public class ContactPicker : BasePicker<IList<RecipientItemViewModel>>
{
    public ContactPicker(IComponentWrapper componentWrapper) : base(componentWrapper)
    {
    }
    
    /// <summary>
    /// Read only when Pick gets prefilled data, so set it before calling Pick.
    /// </summary>
    public int CardId
    { get; set; }

    public override Intent ProvideIntent()
    {
        var intent = new Intent(ComponentWrapper.Context, typeof(ContactListActivity));

        return intent;
    }

    public override int ProvideRequestCode() => 249;

    public override void OnCanceled(Intent data)
    {
        OnCanceled();
    }

    public override void OnOk(Intent data)
    {
        // The recipients are read from the result intent by the same activity that received the
        // prefilled data.
        OnPicked(new()
        {
            Data = ContactListActivity.GetData(data)
        });
    }

    public override void AddPrefilledData(IList<RecipientItemViewModel> prefilledData, Intent intent)
    {
        ContactListActivity.PrefillData(intent, prefilledData, CardId);
    }
    
    public override void Pick(IList<RecipientItemViewModel>? prefilledData = null)
    {
        var intent = ProvideIntent();
        // With null, nothing is added to the intent and CardId is never read.
        if (prefilledData != null)
        {
            AddPrefilledData(prefilledData, intent);
        }
        StartActivityForResult(intent);
    }
}
