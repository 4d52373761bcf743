/*
 * Declares a single parameterless, synchronous folder location check.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IFolderOrganizerService
{
    void VerifyFoldersLocations();
}
