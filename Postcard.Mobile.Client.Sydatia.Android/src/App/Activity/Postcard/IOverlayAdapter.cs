/*
 * Gives an overlay adapter its activity, which must derive from PostcardActivityBase.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public interface IOverlayAdapter<TActivity>
    where TActivity : PostcardActivityBase
{
    TActivity GetActivity();
}
