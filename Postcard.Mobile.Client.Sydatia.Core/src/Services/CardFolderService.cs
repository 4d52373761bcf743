/*
 * Manages per-card files under a "Cards" folder inside the user's documents folder. Each card has
 * a subfolder named by its id, holding thumbnail.jpg, original.jpg, final.jpg and
 * trimmedVideo.mov. Every lookup goes through CreateFolderAsync with OpenIfExists, so even asking
 * for a path creates the card folder. Getters return an empty string when the folder cannot be
 * reached, and removals quietly skip missing files or folders.
 */
using PCLExt.FileStorage;
using PCLExt.FileStorage.Extensions;
using PCLExt.FileStorage.Folders;
using PCLExt.FileStorage.Paths;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class CardFolderService : ICardFolderService
    {
        const string CardsFolderName = "Cards";
        const string ThumbnailImageFileName = "thumbnail.jpg";
        const string OriginalImageFileName = "original.jpg";
        const string FinalImageFileName = "final.jpg";
        const string TrimmedVideoFileName = "trimmedVideo.mov";

        public CardFolderService()
        {

        }

        /// <summary>
        /// Creates the Cards folder if it is missing and returns its path.
        /// </summary>
        public async Task<string> GetCardsFolderPathAsync(CancellationToken cancellationToken)
        {
            return (await GetCardsFolderAsync(cancellationToken)).Path;
        }

        /// <summary>
        /// Returns the card folder's path, creating the folder if needed, or an empty string on
        /// DirectoryNotFoundException.
        /// </summary>
        public async Task<string> GetCardFolderForCardAsync(int id, CancellationToken cancellationToken)
        {
            IFolder cardFolder = await GetCardFolderPathForCardAsync(id, cancellationToken);
            return cardFolder != null ? cardFolder.Path : string.Empty;
        }

        /// <summary>
        /// A null oldPath returns null. Otherwise the file is moved into the card's
        /// trimmedVideo.mov, replacing any existing one, and the new path is returned.
        /// </summary>
        public async Task<string> MoveVideoToNewPathAsync(int id, string oldPath, CancellationToken cancellationToken)
        {
            if (oldPath == null)
            {
                return null;
            }
            try
            {
                var cardRootUrl = await GetVideoFilePathForCardAsync(id, cancellationToken);
                return await MoveFilePathAsync(oldPath, cardRootUrl, cancellationToken);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// These four getters only join strings; they do not check that the file exists. Id 7 gives
        /// "&lt;documents&gt;/Cards/7/thumbnail.jpg".
        /// </summary>
        public Task<string> GetThumbnailFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, ThumbnailImageFileName, cancellationToken);
        }

        public Task<string> GetOriginalFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, OriginalImageFileName, cancellationToken);
        }

        public Task<string> GetFinalFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, FinalImageFileName, cancellationToken);
        }

        public Task<string> GetVideoFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, TrimmedVideoFileName, cancellationToken);
        }

        /// <summary>
        /// Unlike the getters above, this asks the folder for the file itself and returns that
        /// file's path, or an empty string when the folder cannot be reached.
        /// </summary>
        public async Task<string> GetFilePathForCardAndFileNameAsync(int id, string fileName, CancellationToken cancellationToken = default)
        {
            IFolder cardRoot = await GetCardFolderPathForCardAsync(id, cancellationToken);
            if (cardRoot == null)
            {
                return string.Empty;
            }
            return (await cardRoot.GetFileAsync(fileName, cancellationToken)).Path;
        }

        public Task RemoveThumbnailFilePathForCardAsync(int id, CancellationToken cancellationToken = default)
        {
            return RemoveFileForCardAndFileName(id, ThumbnailImageFileName, cancellationToken);
        }

        public Task RemoveOriginalFilePathForCardAsync(int id, CancellationToken cancellationToken = default)
        {
            return RemoveFileForCardAndFileName(id, OriginalImageFileName, cancellationToken);
        }

        public Task RemoveFinalFilePathForCardAsync(int id, CancellationToken cancellationToken = default)
        {
            return RemoveFileForCardAndFileName(id, FinalImageFileName, cancellationToken);
        }

        public Task RemoveVideoFilePathForCardAsync(int id, CancellationToken cancellationToken = default)
        {
            return RemoveFileForCardAndFileName(id, TrimmedVideoFileName, cancellationToken);
        }

        /// <summary>
        /// Deletes every file in the card folder except thumbnail.jpg; subfolders are left alone.
        /// GetFilesAsync is called without the cancellation token.
        /// </summary>
        public async Task ClearFolderForCardAsync(int id, CancellationToken cancellationToken)
        {
            IFolder cardFolder = await GetCardFolderPathForCardAsync(id, cancellationToken);
            if (cardFolder == null)
            {
                return;
            }
            IList<IFile> cardFiles = await cardFolder
                .GetFilesAsync();
            foreach (IFile file in cardFiles)
            {
                if (file.Name != ThumbnailImageFileName)
                {
                    await file.DeleteAsync(cancellationToken);
                }
            }
        }

        /// <summary>
        /// Deletes the whole card folder and ignores DirectoryNotFoundException. Because the lookup
        /// creates the folder first, a card with no folder ends up with none after this call.
        /// </summary>
        public async Task RemoveFolderForCardAsync(int id, CancellationToken cancellationToken)
        {
            try
            {
                var cardRoot = await GetCardFolderPathForCardAsync(id, cancellationToken);
                if (cardRoot != null && cardRoot.Exists)
                {
                    await cardRoot.DeleteAsync(cancellationToken);
                }
            }
            catch (DirectoryNotFoundException) { }
        }

        /// <summary>
        /// Opens or creates the subfolder named by the id in decimal, so id 42 gives "Cards/42". A
        /// missing parent yields null, cancellation propagates, and other exceptions are not caught
        /// here.
        /// </summary>
        private async Task<IFolder> GetCardFolderPathForCardAsync(int id, CancellationToken cancellationToken)
        {
            try
            {
                return await (await GetCardsFolderAsync(cancellationToken))
                    .CreateFolderAsync($"{id}", CreationCollisionOption.OpenIfExists, cancellationToken);
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
        }

        /// <summary>
        /// Resolves the special folder's absolute path through a LocalRootFolder.
        /// </summary>
        private Task<IFolder> GetFolderAsync(Environment.SpecialFolder specialFolder, CancellationToken cancellationToken)
        {
            return new LocalRootFolder()
                .GetFolderAsync(Environment.GetFolderPath(specialFolder), cancellationToken);
        }

        private Task<IFolder> GetPersonalFolderAsync(CancellationToken cancellationToken)
        {
            return GetFolderAsync(Environment.SpecialFolder.MyDocuments, cancellationToken);
        }

        private async Task<IFolder> GetCardsFolderAsync(CancellationToken cancellationToken)
        {
            try
            {
                return await (await GetPersonalFolderAsync(cancellationToken))
                    .CreateFolderAsync(CardsFolderName, CreationCollisionOption.OpenIfExists, cancellationToken);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Does nothing when the card folder is unavailable or the file is not found; otherwise
        /// deletes the file.
        /// </summary>
        private async Task RemoveFileForCardAndFileName(int id, string name, CancellationToken cancellationToken)
        {
            IFolder cardFolder = await GetCardFolderPathForCardAsync(id, cancellationToken);
            IFile file = null;
            if (cardFolder != null)
            {
                try
                {
                    file = await cardFolder.GetFileAsync(name, cancellationToken);
                }
                catch (FileNotFoundException)
                {
                    return;
                }
            }
            if (file != null)
            {
                await file.DeleteAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Joins the card folder path and the file name with "/". An empty or blank folder path
        /// yields an empty string.
        /// </summary>
        private async Task<string> GetFilePathForCardAndFileName(int id, string name, CancellationToken cancellationToken)
        {
            string cardRoot = await GetCardFolderForCardAsync(id, cancellationToken);
            if (string.IsNullOrWhiteSpace(cardRoot))
            {
                return string.Empty;
            }
            return cardRoot + "/" + name;
        }

        /// <summary>
        /// Looks oldPath up from the documents folder, then moves the file to newPath, overwriting
        /// any existing file.
        /// </summary>
        private async Task<string> MoveFilePathAsync(string oldPath, string newPath, CancellationToken cancellationToken)
        {
            IFile file = await (await GetPersonalFolderAsync(cancellationToken)).GetFileAsync(oldPath, cancellationToken);
            await file.MoveAsync(newPath, NameCollisionOption.ReplaceExisting, cancellationToken);
            return newPath;
        }
    }
}
