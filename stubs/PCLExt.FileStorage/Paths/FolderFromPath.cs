// Stand-in for PCLExt.FileStorage on this machine: the folder at a path; a name given to it is taken relative to it (an absolute one as is).
using PCLExt.FileStorage.Extensions;

namespace PCLExt.FileStorage.Paths;

/// <summary>
/// Each call checks cancellation, then works at once on the file system and returns a completed
/// task; lookups throw when nothing is there, creating an existing folder returns it, and deleting
/// removes everything inside.
/// </summary>
public class FolderFromPath : IFolder
{
    public FolderFromPath(string path) => Path = System.IO.Path.GetFullPath(path);

    public string Path { get; }

    public bool Exists => Directory.Exists(Path);

    public Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var path = this.PathOf(name);
        return Directory.Exists(path)
            ? Task.FromResult<IFolder>(new FolderFromPath(path))
            : throw new DirectoryNotFoundException($"No folder at {path}.");
    }

    public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult<IFolder>(new FolderFromPath(Directory.CreateDirectory(this.PathOf(desiredName)).FullName));
    }

    public Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var path = this.PathOf(name);
        return File.Exists(path)
            ? Task.FromResult<IFile>(new FileFromPath(path))
            : throw new FileNotFoundException($"No file at {path}.", path);
    }

    public Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult<IList<IFile>>(Directory.GetFiles(Path).Select(f => (IFile)new FileFromPath(f)).ToList());
    }

    public Task DeleteAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Directory.Delete(Path, true);
        return Task.CompletedTask;
    }
}
