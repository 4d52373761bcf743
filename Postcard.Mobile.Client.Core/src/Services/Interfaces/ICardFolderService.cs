/*
 * Provides per-card storage paths keyed by integer card id, each returned asynchronously as a
 * string. These cover the root cards folder, one folder per card, and the thumbnail, original,
 * final image, video or any named file. Each file kind and the card folder also has a Remove
 * counterpart taking the same id.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface ICardFolderService
    {
        Task<string> GetCardsFolderPathAsync(CancellationToken cancellationToken = default);
        Task<string> GetCardFolderForCardAsync(int id, CancellationToken cancellationToken = default);
        /// <summary>
        /// Covers files without a dedicated getter, given the card id and a file name.
        /// </summary>
        Task<string> GetFilePathForCardAndFileNameAsync(int id, string fileName, CancellationToken cancellationToken = default);
        Task<string> GetThumbnailFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task<string> GetOriginalFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task<string> GetFinalFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task<string> GetVideoFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task<string> MoveVideoToNewPathAsync(int id, string oldPath, CancellationToken cancellationToken = default);
        Task RemoveThumbnailFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task RemoveOriginalFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task RemoveFinalFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task RemoveVideoFilePathForCardAsync(int id, CancellationToken cancellationToken = default);
        Task RemoveFolderForCardAsync(int id, CancellationToken cancellationToken = default);
        /// <summary>
        /// This is the only member whose CancellationToken has no default, so every caller must
        /// pass one.
        /// </summary>
        Task ClearFolderForCardAsync(int id, CancellationToken cancellationToken);
    }
}
