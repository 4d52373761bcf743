/*
 * One UI test case: a name, a description, and a factory that builds the view model it shows.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites
{
    public class TestCase<TViewModel> : UITestCase<TViewModel>
        where TViewModel : class, new()
    {
        public Func<TViewModel> ViewModelFactory { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
