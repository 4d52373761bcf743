/*
 * A named folder entry that groups a set of test suites.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites
{
    public class UITestSuiteFolder : IUITestSuiteFolder
    {
        public string Name { get; set; }
        public AllTestsSuite TestSuites { get; set; }
    }
}
