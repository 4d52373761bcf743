/*
 * Starts the app as the device program does on a simulated phone, against a server listening where
 * the app's settings point. AppServerFixture starts that server once for the "app" collection,
 * whose tests run one at a time because the phone, the activity thread and the environment are
 * process-wide. PhoneTests gives each test its own temp folder and launches phones into it. On
 * dispose it restores the environment variables, synchronization context and app data folder it
 * captured when the test object was built. AppStartTests checks the first and second launch, the
 * tutorial and Home's birthday list.
 */
using Android.App;
using Android.Widget;
using Device;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Birthday;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using PostcardServer;
using Quaritro.Xamarin.CrossPlatform;
using Xunit;

namespace Postcard.Tests;

/// <summary>The replacement server where the app's settings point (127.0.0.1:5080), for the app started as the device starts it.</summary>
public sealed class AppServerFixture : IDisposable
{
    /// <summary>
    /// Started in the field initializer, so the server is listening before the first test of the
    /// collection is constructed.
    /// </summary>
    private readonly Microsoft.AspNetCore.Builder.WebApplication app = Server.Start("http://127.0.0.1:5080");

    /// <summary>
    /// Resolved from the running server's services, so tests read and change what the server
    /// answers.
    /// </summary>
    public ServerState State => app.Services.GetRequiredService<ServerState>();

    /// <summary>
    /// Blocks until the server has stopped when the collection ends.
    /// </summary>
    public void Dispose() => app.StopAsync().GetAwaiter().GetResult();
}

/// <summary>The app, its phone and its environment are process-wide: these tests run alone.</summary>
[CollectionDefinition("app", DisableParallelization = true)]
public class AppCollection : ICollectionFixture<AppServerFixture>
{
}

/// <summary>Each test starts the app as the device program does, on a phone with a folder of its own (and, when given, the phone's photos and videos).</summary>
[Collection("app")]
public abstract class PhoneTests : IDisposable
{
    /// <summary>
    /// Variables captured before the test's phones start and set back on dispose.
    /// </summary>
    private static readonly string[] Variables = { "HOME", "XDG_CONFIG_HOME", "XDG_DATA_HOME", "TMPDIR" };
    private readonly Dictionary<string, string> environment = Variables.ToDictionary(v => v, Environment.GetEnvironmentVariable);
    private readonly SynchronizationContext context = SynchronizationContext.Current;
    private readonly string appData = Microsoft.Maui.Storage.FileSystem.AppDataDirectory;
    private readonly List<Phone> phones = new();

    /// <summary>
    /// The same folder serves every relaunch within a test, so a second Launch sees what the first
    /// stored; Dispose deletes it with its content.
    /// </summary>
    protected string Folder { get; } = Directory.CreateTempSubdirectory("phone-").FullName;

    public void Dispose()
    {
        phones.ForEach(phone => phone.MediaFolder = null);
        phones.ForEach(phone => phone.Dispose());
        // A test may turn permission granting off; this restores it for the next test.
        ActivityThread.GrantsPermissions = true;
        // Clearing the SQLite pools closes pooled connections, so the folder's database files can
        // be deleted below.
        SqliteConnection.ClearAllPools();
        SynchronizationContext.SetSynchronizationContext(context);
        Microsoft.Maui.Storage.FileSystem.AppDataDirectory = appData;
        foreach (var (name, value) in environment)
        {
            Environment.SetEnvironmentVariable(name, value);
        }

        Directory.Delete(Folder, true);
    }

    protected Phone Launch(string media = null)
    {
        // Earlier phones are disposed before the new one starts, so only the newest runs; they
        // stay in the list for Dispose.
        phones.ForEach(phone => phone.Dispose());
        var phone = new Phone(Folder) { MediaFolder = media };
        phones.Add(phone);
        phone.Start();
        // A launch that crashed fails here rather than at a later step.
        Assert.Empty(phone.Crashes);
        return phone;
    }

    /// <summary>
    /// Looks up an id resource's number by name, the value View.Id holds.
    /// </summary>
    protected static int Resource(string idName) => Android.Content.Res.Resources.System.GetIdentifier(idName, "id", null);
}

public class AppStartTests : PhoneTests
{
    [Fact]
    public void FirstLaunch_UpdatesCitiesThenShowsTheTutorial()
    {
        var phone = Launch();

        Assert.IsType<SplashActivity>(phone.Activity);
        Assert.Equal("Pick a photo or a video for the front of your postcard.", phone.Find<TextView>("fragment_splash_textviewLine1").Text);
        // The first launch filled the city table, and 4000 is among the Belgian postal codes.
        var cities = ServiceLocator.Current.GetRequiredService<ICityService>().ToListWithCountryCodeAsync("BE").GetAwaiter().GetResult();
        Assert.Contains(cities, c => c.PostalCode == "4000");
    }

    [Fact]
    public void Tutorial_Skip_OpensHomeInItsPlace()
    {
        var phone = Launch();

        phone.Tap("splash_skip_button");

        Assert.IsType<HomeActivity>(phone.Activity);
        // Skip replaces the tutorial, so Home is the only activity.
        Assert.Single(ActivityThread.Activities);
        Assert.Equal("Home", phone.Find<AndroidX.AppCompat.Widget.Toolbar>("toolbar").Title);
        // Home shows two cards with a send button.
        Assert.Equal(2, phone.VisibleViews().Count(v => v.View.Id == Resource("cellHomeCard_buttonSendCard")));
    }

    [Fact]
    public void Tutorial_SwipingPastTheLastPage_OpensHome()
    {
        var phone = Launch();

        // The tutorial has four pages. Each left swipe advances one, and CurrentItem is
        // zero-based, hence the + 1.
        for (var page = 2; page <= 4; page++)
        {
            phone.Swipe("left");
            Assert.Equal(page, phone.Find<AndroidX.ViewPager.Widget.ViewPager>("splash_view_pager").CurrentItem + 1);
        }

        Assert.IsType<SplashActivity>(phone.Activity);
        // One more swipe past the fourth page opens Home.
        phone.Swipe("left");
        Assert.IsType<HomeActivity>(phone.Activity);
    }

    [Fact]
    public void SecondLaunch_GoesStraightToHome()
    {
        // Skipping on the first launch makes the next launch in the same folder open Home
        // directly.
        Launch().Tap("splash_skip_button");

        var phone = Launch();

        Assert.IsType<HomeActivity>(phone.Activity);
    }

    [Fact]
    public void Home_ShowsAnUpcomingBirthday_WhoseCardsOpenInASheet()
    {
        Launch().Tap("splash_skip_button");
        var services = ServiceLocator.Current;
        var city = services.GetRequiredService<ICityService>().ToListWithCountryCodeAsync("BE").GetAwaiter().GetResult().First(c => c.PostalCode == "4000");
        var belgium = services.GetRequiredService<ICountryService>().FirstOrDefaultByCountryCodeAsync("BE").GetAwaiter().GetResult();
        // A contact stored straight through the service, with a birthday two days from today, so
        // Home lists it on the next launch.
        services.GetRequiredService<IContactService>().AddAsync(new Postcard.Mobile.Data.Entities.Contact
        {
            Id = Guid.NewGuid().ToString(), FirstName = "Ada", LastName = "Lovelace", Street = "Rue Léopold", Number = "1",
            PostalCode = city.PostalCode, CityId = city.Id, CountryId = belgium.Id, Birthday = DateTime.Today.AddDays(2).AddYears(-30)
        }).GetAwaiter().GetResult();

        var phone = Launch();
        Assert.Equal("Ada Lovelace", phone.Find<TextView>("cell_contact_birthday_textViewFullname").Text);
        phone.Tap("cell_contact_birthday_button");

        // The sheet is a dialog fragment, found on Home's fragment manager by its type's name.
        Assert.IsType<NotificationBirthdayDialogFragment>(phone.Activity is HomeActivity home ? home.SupportFragmentManager.FindFragmentByTag(nameof(NotificationBirthdayDialogFragment)) : null);
        // Two send buttons stay visible with the sheet open.
        Assert.Equal(2, phone.VisibleViews().Count(v => v.View.Id == Resource("cellHomeCard_buttonSendCard")));
        phone.Back();
        Assert.Null(phone.Dialog);
    }
}
