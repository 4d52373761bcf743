/*
 * A view holder that fills itself from an untyped model object when bound.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media;

public interface IBindedViewHolder
{
    public void OnBind(object model);
}
