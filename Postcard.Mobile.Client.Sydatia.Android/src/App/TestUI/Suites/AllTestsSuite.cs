/*
 * Fluent list of (display name, full type name) pairs for test suites; Add returns the same
 * instance so calls can chain.
 */
using System;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites
{
    public class AllTestsSuite
    {
        public List<Tuple<string, string>> Suites { get; set; } = new List<Tuple<string, string>>();

        public AllTestsSuite Add(Type suiteType, string suiteName = "")
        {
            // Only "" falls back to the type name, so Add(typeof(X)) stores (X's FullName, X's
            // FullName); null is kept as the name.
            if (suiteName == "")
            {
                suiteName = suiteType.FullName;
            }

            Suites.Add(new Tuple<string, string>(suiteName, suiteType.FullName));
            return this;
        }
    }
}
