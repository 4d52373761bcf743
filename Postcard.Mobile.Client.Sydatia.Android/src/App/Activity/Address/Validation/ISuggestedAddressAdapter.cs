/*
 * Gives an adapter a way to get back an activity of type TActivity.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Address.Validation;

public interface ISuggestedAddressAdapter<TActivity>
{
    TActivity GetActivity();
}
