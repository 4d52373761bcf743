/*
 * Brings the local SQLite database schema up to date through Entity Framework Core migrations on
 * Android and iOS. Its version is read from the running app version, so it always matches the
 * installed build. Execute resolves the data context from the service locator and applies pending
 * migrations. If SQLite throws, it resets the database through the configuration service and
 * migrates once more.
 */
using System;
using System.Collections.Generic;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Data;

namespace Postcard.Mobile.Client.Core.AppMigrations
{
    public class DatabaseMigration : IAppMigration
    {
        public DatabaseMigration()
        {
            // new Version throws if the current version string is not a dotted numeric version
            // such as 6.10.1.
            Version = new Version(VersionTracking.CurrentVersion);
            Platform = new List<DevicePlatform> { DevicePlatform.Android, DevicePlatform.iOS };
        }
        public Version Version { get; }
        public List<DevicePlatform> Platform { get; }

        public void Execute()
        {
            // The using block disposes the context once migration ends, including when the retry
            // throws.
            using (var dataContext = ServiceLocator.Current.GetRequiredService<DataContext>())
            {
                try
                {
                    // Only a SqliteException leads to the reset; any other exception propagates
                    // unchanged.
                    dataContext.Database.Migrate();
                }
                catch (SqliteException ex)
                {
                    //Migration can't success must resetDatabase
                    ServiceLocator.Current.GetRequiredService<IDatabaseConfigurationService>().ResetDatabase(true);
                    // The retry runs on the same context, and a second exception is not caught, so
                    // it leaves Execute.
                    dataContext.Database.Migrate();
                }
            }
        }
    }
}
