/*
 * Runs one-off app migrations by filtering a fixed list on the current platform and on whether
 * this is the first launch of each migration's version.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Sydatia.Core.AppMigrations;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class MigrationService : IMigrationService
    {
        #region Properties

        private List<IAppMigration> Migrations { get; } = new List<IAppMigration>();

        #endregion Properties

        #region Constructor

        public MigrationService(IFolderOrganizerService folderOrganizerService)
        {
            // Migrations run in list order, so the folder migration runs before the database
            // migration when both match.
            Migrations.Add(new FolderMigration(folderOrganizerService));
            Migrations.Add(new DatabaseMigration());
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// IsFirstLaunchForVersion is true only on the first launch at that exact version string,
        /// so each matching migration runs once per install at that version.
        /// </summary>
        public void ApplyMigrations()
        {
            //get the migrations matching for the platform and the version
            var toExecute = Migrations.Where(m => m.Platform.Contains(DeviceInfo.Platform)
                                             && VersionTracking
                                             .IsFirstLaunchForVersion(m.Version.ToString()))
                                             .ToList();

            foreach (IAppMigration migration in toExecute)
            {
                migration.Execute();
            }
        }

        #endregion Methods
    }
}
