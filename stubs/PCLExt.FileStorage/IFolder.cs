// Stand-in for PCLExt.FileStorage on this machine: a folder.
namespace PCLExt.FileStorage;

/// <summary>
/// A folder's path, whether it exists, its subfolders and files, and deletion.
/// </summary>
public interface IFolder
{
    string Path { get; }

    bool Exists { get; }

    Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default);

    Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default);

    Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default);

    Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default);

    Task DeleteAsync(CancellationToken cancellationToken = default);
}
