/*
 * Registers one "Base" case for the account screen, filled with a sample name, birth date, credits
 * and marketing opt-in.
 */
using System;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Account;

public class AccountTestSuite : UITestSuiteActivity<AccountActivity, AccountViewModel>
{
    public AccountTestSuite()
    {
        Add("Base", () => AccountViewModel);
    }

    /// <summary>
    /// Each read builds a new view model, so BirthDate is the time of that read.
    /// </summary>
    public AccountViewModel AccountViewModel => new AccountViewModel()
    {
        FirstName = "Alex",
        Lastname = "Sample",
        BirthDate = DateTime.Now,
        Credits = 15,
        OptInMarketing = true
    };
}
