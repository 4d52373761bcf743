/*
 * Moves the SQLite database and the Cards, Stickers and Overlays folders from the user profile
 * folder to the documents folder. The database moves whenever an old copy exists and replaces any
 * file already at the destination. A folder moves only when no folder of that name exists in
 * documents yet. Once everything has moved, repeated calls find nothing to do.
 */
using System;
using System.IO;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.Services;
public class FolderOrganizerService : IFolderOrganizerService
{
    private const string InitialDatabaseName = "MobilePostcard";
    private const Environment.SpecialFolder WantedDestination = Environment.SpecialFolder.MyDocuments;

    public FolderOrganizerService()
    {
    }

    private string Folder => Environment.GetFolderPath(WantedDestination);

    public void VerifyFoldersLocations()
    {
        VerifyDatabaseLocation();
        VerifyAndMoveFolder("Cards");
        VerifyAndMoveFolder("Stickers");
        VerifyAndMoveFolder("Overlays");
    }

    private void VerifyDatabaseLocation()
    {
        var databaseName = $"{InitialDatabaseName}.sqlite";
        var oldPath = Path.Combine(Environment.GetFolderPath(
            Environment.SpecialFolder.UserProfile), databaseName);
        var newPath = Path.Combine(Environment.GetFolderPath(
            Environment.SpecialFolder.MyDocuments), databaseName);

        // With no database at the old location there is nothing to migrate, and any file at the
        // new location is left alone.
        if (!File.Exists(oldPath))
            return;

        // The old copy wins: an existing file at the destination is deleted first, because
        // File.Move without overwrite throws when the target exists.
        if (File.Exists(newPath))
            File.Delete(newPath);

        // Makes sure the documents folder exists before the move; CreateDirectory does nothing if
        // it is already there.
        Directory.CreateDirectory(Folder);

        File.Move(oldPath, newPath);
    }

    private void VerifyAndMoveFolder(string folderName)
    {
        var newPath = Path.Combine(Environment.GetFolderPath(
            Environment.SpecialFolder.MyDocuments), folderName);

        // An existing destination ends the check, and any old folder stays where it is.
        if (Directory.Exists(newPath))
            return;

        var oldPath = Path.Combine(Environment.GetFolderPath(
           Environment.SpecialFolder.UserProfile), folderName);

        if (Directory.Exists(oldPath))
            Directory.Move(oldPath, newPath);
    }
}
