/*
 * One UI test case: a name, a description and a factory that creates its view model.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

public interface UITestCase<out TViewModel>
{
    string Name { get; }
    string Description { get; }
    Func<TViewModel> ViewModelFactory { get; }
}
