/*
 * Gives a filter adapter a way to get back its activity.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public interface IFilterAdapter<TActivity>
{
    TActivity GetActivity();
}
