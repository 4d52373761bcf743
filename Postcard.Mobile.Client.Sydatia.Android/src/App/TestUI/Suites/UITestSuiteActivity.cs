/*
 * Suite of test cases for the activity type TActivity, where each case builds a TViewModel through
 * its factory. Subclasses fill the suite with the protected Add overloads, which return this so
 * calls chain. The interface exposes the same list as its TestCases.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using System;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites
{
    public class UITestSuiteActivity<TActivity, TViewModel> : UITestSuite<TViewModel>
        where TActivity : PostcardActivityBase
        where TViewModel : class, new()

    {
        public string Name { get; set; }
        public Type Type => typeof(TActivity);

        /// <summary>
        /// Returns the live list itself, so cases added later also appear through TestCases.
        /// </summary>
        IEnumerable<UITestCase<TViewModel>> UITestSuite<TViewModel>.TestCases => ActivityTestCase;

        public List<TestCase<TViewModel>> ActivityTestCase { get; set; }  = new List<TestCase<TViewModel>>();

        protected UITestSuiteActivity<TActivity, TViewModel> Add(string name, string description, Func<TViewModel> viewModelFactory)
        {
            ActivityTestCase.Add(new TestCase<TViewModel>()
            {
                Name = name,
                Description = description,
                ViewModelFactory = viewModelFactory
            });

            return this;
        }

        /// <summary>
        /// Same as the three-argument overload, but stores an empty description.
        /// </summary>
        protected UITestSuiteActivity<TActivity, TViewModel> Add(string name, Func<TViewModel> viewModelFactory)
        {
            ActivityTestCase.Add(new TestCase<TViewModel>()
            {
                Name = name,
                Description = "",
                ViewModelFactory = viewModelFactory
            });

            return this;
        }
    }
}
