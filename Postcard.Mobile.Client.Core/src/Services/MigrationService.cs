/*
 * Runs one-off app migrations, picking those that target the current device platform and whose
 * version is being launched for the first time.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Core.AppMigrations;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.Services;

public class MigrationService : IMigrationService
{
    private List<IAppMigration> Migrations { get; } = new List<IAppMigration>();

    public MigrationService(IFolderOrganizerService folderOrganizerService)
    {
        // Migrations run in the order added, so folder changes come before database changes.
        Migrations.Add(new FolderMigration(folderOrganizerService));

        Migrations.Add(new DatabaseMigration());
    }

    public void ApplyMigrations()
    {
        // ToList takes a snapshot of the filtered list before any migration executes.
        foreach (IAppMigration item in Migrations
                                .Where(m => m.Platform.Contains(DeviceInfo.Platform))
                                .Where(m => VersionTracking.IsFirstLaunchForVersion(m.Version.ToString()))
                                .ToList())
        {
            item.Execute();
        }
    }
}
