/*
 * Brings the app's Entity Framework Core SQLite database up to the current schema on Android and
 * iOS. Execute resolves a DataContext from the service locator and applies pending migrations. If
 * that throws a SqliteException, it resets the database through IDatabaseConfigurationService and
 * runs the migrations once more.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Data;


namespace Postcard.Mobile.Client.Sydatia.Core.AppMigrations;


public class DatabaseMigration : IAppMigration
{
    #region Constructors

    public DatabaseMigration()
    {
        // The version is read from the running app instead of being fixed. For example, "6.10.1"
        // parses to 6.10.1, but a value like "6.10.1-beta" makes new Version throw a
        // FormatException in the constructor.
        Version = new Version(VersionTracking.CurrentVersion);
        Platform = [DevicePlatform.Android, DevicePlatform.iOS];
    }

    #endregion


    #region Properties

    public Version Version { get; }
    public List<DevicePlatform> Platform { get; }

    #endregion


    #region Methods

    public void Execute()
    {
        using DataContext? dataContext = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetRequiredService<DataContext>();
        // The retry path covers only SqliteException; any other exception leaves Execute unchanged
        // and untouched by the reset.
        try
        {
            dataContext.Database.Migrate();
        }
        catch (SqliteException)
        {
            IDatabaseConfigurationService? databaseConfigurationService = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetRequiredService<IDatabaseConfigurationService>();
            databaseConfigurationService.ResetDatabase(true);

            // The second Migrate is outside the try, so a failure after the reset propagates to
            // the caller. The context is disposed by the using declaration only after this retry.
            dataContext.Database.Migrate();
        }
    }

    #endregion
}
