/*
 * Suite of test cases for the fragment type TFragment, where each case builds a TViewModel through
 * its factory. Subclasses add cases with the chaining protected Add overloads, and the interface
 * reads the same list.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using System;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites
{
    public class UITestSuiteFragment<TFragment, TViewModel> : UITestSuite<TViewModel>
       where TFragment : MvcFragmentBase
       where TViewModel : class, new()
    {
        public string Name { get; set; }
        public Type Type => typeof(TFragment);

        /// <summary>
        /// Exposes the live FragmentTestCases list, so later additions are visible through
        /// TestCases.
        /// </summary>
        IEnumerable<UITestCase<TViewModel>> UITestSuite<TViewModel>.TestCases => FragmentTestCases;

        public List<TestCase<TViewModel>> FragmentTestCases { get; set; } = new List<TestCase<TViewModel>>();

        protected UITestSuiteFragment<TFragment, TViewModel> Add(string name, string description, Func<TViewModel> viewModelFactory)
        {
            FragmentTestCases.Add(new TestCase<TViewModel>()
            {
                Name = name,
                Description = description,
                ViewModelFactory = viewModelFactory
            });

            return this;
        }

        /// <summary>
        /// Same as the three-argument overload, with an empty description.
        /// </summary>
        protected UITestSuiteFragment<TFragment, TViewModel> Add(string name, Func<TViewModel> viewModelFactory)
        {
            FragmentTestCases.Add(new TestCase<TViewModel>()
            {
                Name = name,
                Description = "",
                ViewModelFactory = viewModelFactory
            });

            return this;
        }
    }
}
