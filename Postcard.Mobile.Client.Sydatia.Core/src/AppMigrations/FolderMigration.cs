/*
 * Registers an Android-only migration pinned to version 6.10.1, whose work is entirely delegated
 * to IFolderOrganizerService.VerifyFoldersLocations.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;


namespace Postcard.Mobile.Client.Sydatia.Core.AppMigrations;


public class FolderMigration : IAppMigration
{
    #region Constructors

    public FolderMigration(IFolderOrganizerService folderOrganizerService)
    {
        // A null service throws ArgumentNullException here, so Execute can rely on the property
        // being set.
        ArgumentNullException.ThrowIfNull(folderOrganizerService);

        // Unlike DatabaseMigration, the version is a fixed literal and does not follow the
        // installed app version.
        Version = new Version("6.10.1");
        Platform = [DevicePlatform.Android];

        FolderOrganizerService = folderOrganizerService;
    }

    #endregion


    #region Properties

    public Version Version { get; }
    public List<DevicePlatform> Platform { get; }
    private IFolderOrganizerService FolderOrganizerService { get; }

    #endregion


    #region Methods

    public void Execute()
    {
        FolderOrganizerService.VerifyFoldersLocations();
    }

    #endregion
}
