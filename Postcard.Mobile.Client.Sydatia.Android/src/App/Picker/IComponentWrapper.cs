/*
 * Pairs a Context with a StartActivityForResult call keyed by request code.
 */
using Android.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker;

public interface IComponentWrapper
{
    Context Context { get; }

    void StartActivityForResult(Intent intent, int requestCode);
}
