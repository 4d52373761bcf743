/*
 * An activity with no members of its own, not a launcher entry and kept out of the back-stack
 * history.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI;

[global::Android.App.Activity(NoHistory = true, MainLauncher = false)]
public class TestUIStartupActivity : PostcardActivityBase
{
}
