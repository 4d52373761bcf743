/*
 * The non-generic base carries only a name, so suites of any view model type share one type; the
 * generic form adds test cases and a Type.
 */
using System;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

public interface UITestSuite
{
    string Name { get; }
}

public interface UITestSuite<out TViewModel> : UITestSuite
{
    IEnumerable<UITestCase<TViewModel>> TestCases { get; }
    Type Type { get; }
}
