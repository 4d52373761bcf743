/*
 * Adds typed parameters to a picker: Pick takes optional prefilled data plus parameters, and
 * AddParametersData puts parameters into an Intent.
 */
using Android.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker;

public interface IPicker<TResultData, in TParamsData> : IPicker<TResultData> 
where TResultData : class where TParamsData : class
{
    void Pick(TResultData prefilledData = null, params TParamsData[] parameters);
    void AddParametersData(Intent provideIntent, params TParamsData[] parameters);
}
