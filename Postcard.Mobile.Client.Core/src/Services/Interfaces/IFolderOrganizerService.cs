/*
 * Single synchronous check of folder locations, with no arguments or result.
 */
using System.Resources;
using Quaritro.Xamarin.CrossPlatform.Services.Interfaces;
using PCLExt.FileStorage;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IFolderOrganizerService
    {
        void VerifyFoldersLocations();
    }
}
