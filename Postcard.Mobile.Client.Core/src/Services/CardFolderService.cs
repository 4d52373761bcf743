/*
 * Maps each card id to its own folder inside a "Cards" folder under the personal documents folder,
 * and to fixed file names for the thumbnail, original image, final image and trimmed video.
 * Folders are requested with OpenIfExists, so even methods that only return paths create the card
 * folder when it is missing. The path getters compose strings without checking that the file
 * exists. The remove methods delete single files, ClearFolderForCardAsync deletes every file
 * except the thumbnail, and RemoveFolderForCardAsync deletes the whole card folder. When the
 * folders cannot be found, some methods return null or an empty string instead of throwing.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PCLExt.FileStorage;
using PCLExt.FileStorage.Folders;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.Services
{
    public class CardFolderService : ICardFolderService
    {
        /// <summary>
        /// These names form the on-disk layout. Renaming one leaves files written under the old
        /// name out of reach of these methods.
        /// </summary>
        private const string CardsFolderName = "Cards";
        private const string ThumbnailImageFileName = "thumbnail.jpg";
        private const string OriginalImageFileName = "original.jpg";
        private const string FinalImageFileName = "final.jpg";
        private const string TrimmedVideoFileName = "trimmedVideo.mov";

        public CardFolderService() { }

        public async Task<string> GetCardsFolderPathAsync(CancellationToken cancellationToken)
        {
            return (await this.GetCardsFolderAsync(cancellationToken)).Path;
        }

        /// <summary>
        /// Returns an empty string when the card folder cannot be resolved because of a
        /// DirectoryNotFoundException.
        /// </summary>
        public async Task<string> GetCardFolderForCardAsync(int id, CancellationToken cancellationToken)
        {
            var cardFolder = await this.GetCardFolderPathForCardAsync(id, cancellationToken);
            return cardFolder != null ? cardFolder.Path : string.Empty;
        }

        /// <summary>
        /// A null source path returns null without touching the disk. Otherwise the file is moved
        /// to the card's trimmed-video path, replacing any file already there, and that new path is
        /// returned.
        /// </summary>
        public async Task<string> MoveVideoToNewPathAsync(int id, string oldPath, CancellationToken cancellationToken)
        {
            if (oldPath == null)
            {
                return null;
            }

            try
            {
                var fileName = await GetVideoFilePathForCardAsync(id, cancellationToken);
                return await MoveFilePathAsync(oldPath, fileName, cancellationToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The four path getters only compose a path, so the returned file may not exist yet.
        /// </summary>
        public Task<string> GetThumbnailFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, CardFolderService.ThumbnailImageFileName, cancellationToken);
        }

        public Task<string> GetOriginalFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, CardFolderService.OriginalImageFileName, cancellationToken);
        }

        public Task<string> GetFinalFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, CardFolderService.FinalImageFileName, cancellationToken);
        }

        public Task<string> GetVideoFilePathForCardAsync(int id, CancellationToken cancellationToken)
        {
            return GetFilePathForCardAndFileName(id, CardFolderService.TrimmedVideoFileName, cancellationToken);
        }

        /// <summary>
        /// Unlike the private string-composing helper, this method asks the card folder for the
        /// file and returns the path reported by the storage library.
        /// </summary>
        public async Task<string> GetFilePathForCardAndFileNameAsync(int id, string fileName, CancellationToken cancellationToken = default(CancellationToken))
        {
            var file = await (await this.GetCardFolderPathForCardAsync(id, cancellationToken)).GetFileAsync(fileName, cancellationToken);
            return file.Path;
        }

        public Task RemoveThumbnailFilePathForCardAsync(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            return RemoveFileForCardAndFileName(id, CardFolderService.ThumbnailImageFileName, cancellationToken);
        }

        public Task RemoveOriginalFilePathForCardAsync(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            return RemoveFileForCardAndFileName(id, CardFolderService.OriginalImageFileName, cancellationToken);
        }

        public Task RemoveFinalFilePathForCardAsync(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            return RemoveFileForCardAndFileName(id, CardFolderService.FinalImageFileName, cancellationToken);
        }

        public Task RemoveVideoFilePathForCardAsync(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            return RemoveFileForCardAndFileName(id, CardFolderService.TrimmedVideoFileName, cancellationToken);
        }

        /// <summary>
        /// Deletes every file directly inside the card folder except the thumbnail; subfolders are
        /// left alone.
        /// </summary>
        public async Task ClearFolderForCardAsync(int id, CancellationToken cancellationToken)
        {
            var filePaths = await (await this.GetCardFolderPathForCardAsync(id, cancellationToken)).GetFilesAsync("*", FolderSearchOption.TopFolderOnly);
            foreach(var filePath in filePaths)
            {
                if (filePath.Name != ThumbnailImageFileName)
                {
                    await filePath.DeleteAsync(cancellationToken);
                }
            }
        }

        /// <summary>
        /// Resolving the folder creates it if it is missing, and then it is deleted. A
        /// DirectoryNotFoundException is swallowed, so a missing folder tree is not treated as an
        /// error.
        /// </summary>
        public async Task RemoveFolderForCardAsync(int id, CancellationToken cancellationToken)
        {
            try
            {
                var folder = await this.GetCardFolderPathForCardAsync(id, cancellationToken);
                if (folder != null && folder.Exists)
                {
                    await folder.DeleteAsync(cancellationToken);
                }
            }
            catch (DirectoryNotFoundException){}
        }

        /// <summary>
        /// Opens or creates the folder named after the id, so id 42 maps to "Cards/42". A
        /// DirectoryNotFoundException yields null, cancellation is rethrown, and other exceptions
        /// propagate.
        /// </summary>
        private async Task<IFolder> GetCardFolderPathForCardAsync(int id, CancellationToken cancellationToken)
        {
            try
            {
                return await (await this.GetCardsFolderAsync(cancellationToken)).CreateFolderAsync($"{id}", CreationCollisionOption.OpenIfExists, cancellationToken);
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
        /// Resolves the absolute path of a special folder through the local root folder.
        /// </summary>
        private Task<IFolder> GetFolderAsync(Environment.SpecialFolder specialFolder, CancellationToken cancellationToken)
        {
            return new LocalRootFolder().GetFolderAsync(Environment.GetFolderPath(specialFolder), cancellationToken);
        }

        /// <summary>
        /// MyDocuments serves as the personal root that holds the Cards folder and against which
        /// moved files are resolved.
        /// </summary>
        private Task<IFolder> GetPersonalFolderAsync(CancellationToken cancellationToken)
        {
            return GetFolderAsync(Environment.SpecialFolder.MyDocuments, cancellationToken);
        }

        private async Task<IFolder> GetCardsFolderAsync(CancellationToken cancellationToken)
        {
            try
            {
                return await (await this.GetPersonalFolderAsync(cancellationToken)).CreateFolderAsync(CardsFolderName, CreationCollisionOption.OpenIfExists, cancellationToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Does nothing when the card folder is null or the file is not found.
        /// </summary>
        private async Task RemoveFileForCardAndFileName(int id, string name, CancellationToken cancellationToken)
        {
            var folder = await this.GetCardFolderPathForCardAsync(id, cancellationToken);
            IFile file = null;

            if (folder != null)
            {
                try
                {
                    file = await folder.GetFileAsync(name, cancellationToken);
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
        /// Joins with "/", so a folder ".../Cards/42" and "final.jpg" give
        /// ".../Cards/42/final.jpg". A blank folder path yields an empty string.
        /// </summary>
        private async Task<string> GetFilePathForCardAndFileName(int id, string name, CancellationToken cancellationToken)
        {
            var folderForCard = await this.GetCardFolderForCardAsync(id, cancellationToken);
            if (string.IsNullOrWhiteSpace(folderForCard))
            {
                return string.Empty;
            }
            return $"{folderForCard}/{name}";
        }

        /// <summary>
        /// The old path is looked up through the personal folder, and any existing file at the new
        /// path is replaced.
        /// </summary>
        private async Task<string> MoveFilePathAsync(string oldPath, string newPath, CancellationToken cancellationToken)
        {
            var personalFolder = await this.GetPersonalFolderAsync(cancellationToken);
            var file = await personalFolder.GetFileAsync(oldPath, cancellationToken);
            await file.MoveAsync(newPath, NameCollisionOption.ReplaceExisting, cancellationToken);
            return newPath;
        }
    }
}
