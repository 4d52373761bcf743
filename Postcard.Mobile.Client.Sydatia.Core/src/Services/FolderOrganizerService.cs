using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System;
using System.IO;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    /// <summary>
    /// Class <see cref="FolderOrganizerService"/> -> Implements the <see cref="IFolderOrganizerService"/>.
    /// </summary>
    public class FolderOrganizerService : IFolderOrganizerService
    {
        #region Properties
        private string Folder { get => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments); }

        #endregion Properties

        #region Constant

        //new folder
        private const Environment.SpecialFolder WantedDestination = Environment.SpecialFolder.MyDocuments;

        private const string InitialDatabaseName = "MobilePostcard";

        #endregion Constant

        #region Constructor

        /// <summary>
        /// Method <see cref="FolderOrganizerService"/> -> Initializes a new instance of <see cref="FolderOrganizerService"/>.
        /// </summary>
        public FolderOrganizerService()
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Method <see cref="VerifyFoldersLocations"/> -> Verifies and moves the folder
        /// </summary>
        public void VerifyFoldersLocations()
        {
            VerifyDatabaseLocation();
            VerifyAndMoveFolder("Cards");
            VerifyAndMoveFolder("Stickers");
            VerifyAndMoveFolder("Overlays");
        }

        /// <summary>
        /// Method <see cref="VerifyDatabaseLocation"/> -> Verifies and moves the database
        /// </summary>

        private void VerifyDatabaseLocation()
        {
            // Neew file name with the extention for the move
            var newFileName = InitialDatabaseName + ".sqlite";

            // Initial file path thats points to  /UserProfile
            var oldFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), newFileName);

            // The path we want for the database /Documents
            var newFilePath = Path.Combine(Environment.GetFolderPath(WantedDestination), newFileName);

            if (!File.Exists(oldFilePath) || string.Equals(Path.GetFullPath(oldFilePath), Path.GetFullPath(newFilePath), StringComparison.Ordinal))
                return;

            if (File.Exists(newFilePath))
                File.Delete(newFilePath);

            Directory.CreateDirectory(Folder);
            File.Move(oldFilePath, newFilePath);
        }

        /// <summary>
        /// Method <see cref="VerifyAndMoveFolder"/> -> Verifies and moves the folders
        /// </summary>
        /// <param name="folderName">The name of the folder to move.</param>
        private void VerifyAndMoveFolder(string folderName)
        {
            // The new destination
            var wantedPath = Path.Combine(Environment.GetFolderPath(WantedDestination), folderName);
            if (Directory.Exists(wantedPath))
                return;

            var oldPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), folderName);
            if (Directory.Exists(oldPath))
            {
                Directory.Move(oldPath, wantedPath);
            }
        }

        #endregion Methods
    }
}
