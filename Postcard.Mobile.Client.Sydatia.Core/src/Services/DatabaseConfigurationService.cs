/*
 * Places the app's SQLite database file in the user's documents folder and resets it. Creating the
 * service copies the bundled database there when no file exists yet. ResetDatabase always deletes
 * the Cards subfolder first. A hard reset then deletes the whole folder and copies the bundled
 * database again. A soft reset instead clears cards, contacts and recipients through their
 * services, which come from the service locator on each property access rather than through the
 * constructor.
 */
using Quaritro.Xamarin.CrossPlatform;
using Flurl;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;
using System;
using System.IO;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class DatabaseConfigurationService : IDatabaseConfigurationService
{
    const string _initialName = "MobilePostcard";

    public DatabaseConfigurationService()
    {
        CopyInitialDatabase();
    }

    /// <summary>
    /// Each access resolves the service through the locator, so it does not need to be available
    /// when this service is constructed.
    /// </summary>
    private ICardService CardService
        => ServiceLocator.Current.GetService<ICardService>()!;

    private IContactService ContactService
        => ServiceLocator.Current.GetService<IContactService>()!;

    private IRecipientService RecipientService
        => ServiceLocator.Current.GetService<IRecipientService>()!;

    public string FullPath
    {
        get
        {
            var fileName = $"{_initialName}.{Extension.sqlite}";
            return Path.Combine(Folder, fileName);
        }
    }

    private string Folder
        => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

    public void ResetDatabase(bool hardReset)
    {
        var cardFolder = Folder.AppendPathSegment("Cards");
        if (Directory.Exists(cardFolder))
            Directory.Delete(cardFolder, true);
        if (hardReset)
        {
            // This deletes the entire documents folder, including the database file.
            // CopyInitialDatabase then finds no file and writes a fresh copy of the bundled
            // database.
            Directory.Delete(Folder, true);
            CopyInitialDatabase();
        }
        else
        {
            CardService.Clear();
            ContactService.Clear();
            RecipientService.Clear();
        }
    }

    private void CopyInitialDatabase()
    {
        // The folder is recreated first because a hard reset may have deleted it. File.Create
        // needs the directory to exist.
        Directory.CreateDirectory(Folder);
        // An existing file is left untouched, so the copy happens only on first run or after a
        // hard reset.
        if (!File.Exists(FullPath))
        {
            var resourceHelper = new CrossPlateformResourcesHelper();

            using var inputStream = resourceHelper.ReadAsStream(_initialName, Extension.sqlite);
            using (var outputStream = File.Create(FullPath))
            {
                // The resource stream is rewound so that the copy starts from its first byte.
                inputStream.Seek(0, SeekOrigin.Begin);
                inputStream.CopyTo(outputStream);
            }
        }
        System.Console.WriteLine("DB at path: " + FullPath);
    }
}
