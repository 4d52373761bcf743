/*
 * Defines a migration pinned to app version 6.10.1 and limited to Android. Its Execute only asks
 * the folder organizer service to verify folder locations. The service comes in through the
 * constructor and is kept in a private property, so Execute needs no service lookup.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.AppMigrations
{
    public class FolderMigration : IAppMigration
    {
        public FolderMigration(IFolderOrganizerService folderOrganizerService)
        {
            // Throws ArgumentNullException here so that Execute never runs against a null service.
            ArgumentNullException.ThrowIfNull(folderOrganizerService, nameof(folderOrganizerService));
            Version = new Version("6.10.1");
            Platform = new List<DevicePlatform> { DevicePlatform.Android };
            FolderOrganizerService = folderOrganizerService;
        }
        public Version Version { get; }
        public List<DevicePlatform> Platform { get; }
        IFolderOrganizerService FolderOrganizerService { get; }

        public void Execute()
        {
            FolderOrganizerService.VerifyFoldersLocations();
        }
    }
}
