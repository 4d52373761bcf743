/*
 * Extends IPicker with Android plumbing: a wrapper that supplies a Context and starts activities
 * for a result. It also adds a hook that copies prefilled data into the outgoing Intent, and an
 * OnActivityResult entry that takes the request code, the result code and possibly null data.
 */
using AndroidX.Activity;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.Util;
using System.Diagnostics.CodeAnalysis;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker;

public interface IComponentPicker<TResultData> : IPicker<TResultData>
    where TResultData : class
{
    IComponentWrapper ComponentWrapper { get; }

    void AddPrefilledData(TResultData prefilledData, Intent intent);

    bool OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent? data);
}

/// <summary>
/// TParamsData is contravariant, so a picker taking base-class parameters can be used where one
/// taking derived parameters is expected.
/// </summary>
public interface IComponentPicker<TResultData, in TParamsData> : IComponentPicker<TResultData>, IPicker<TResultData>
    where TResultData : class
    where TParamsData : class
{
    void Pick(TResultData? prefilledData = default, params TParamsData[] parameters);

    void AddParametersData(Intent provideIntent, params TParamsData[] parameters);
}
