/*
 * A test suite that also holds further suites through TestSuites.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

public interface IUITestSuiteFolder : UITestSuite
{
    AllTestsSuite TestSuites { get; }
}
