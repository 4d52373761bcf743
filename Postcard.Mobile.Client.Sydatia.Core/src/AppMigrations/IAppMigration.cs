/*
 * Contract for a migration step that carries a version and its target device platforms and runs
 * through Execute.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Devices;

namespace Postcard.Mobile.Client.Sydatia.Core.AppMigrations
{
    public interface IAppMigration
    {
        Version Version { get; }

        List<DevicePlatform> Platform { get; }

        void Execute();
    }
}
