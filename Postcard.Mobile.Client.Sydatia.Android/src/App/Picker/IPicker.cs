/*
 * Pick starts a selection, optionally prefilled; the outcome is reported through the Picked event
 * carrying result data, or through Canceled.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker;

public interface IPicker<TResultData>
    where TResultData : class
{
    event EventHandler<PickerEventArgs<TResultData>> Picked;

    event EventHandler Canceled;

    void Pick(TResultData? prefilledData = default);
}
