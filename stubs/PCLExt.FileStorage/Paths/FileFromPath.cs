// Stand-in for PCLExt.FileStorage on this machine: the file at a path.
namespace PCLExt.FileStorage.Paths;

/// <summary>
/// Holds an absolute path that a move updates; cancellation is checked only before the work.
/// </summary>
public class FileFromPath : IFile
{
    public FileFromPath(string path) => Path = System.IO.Path.GetFullPath(path);

    public string Name => System.IO.Path.GetFileName(Path);

    public string Path { get; private set; }

    public Task MoveAsync(string newPath, NameCollisionOption collisionOption, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var destination = System.IO.Path.GetFullPath(newPath);
        File.Move(Path, destination, collisionOption == NameCollisionOption.ReplaceExisting);
        Path = destination;
        return Task.CompletedTask;
    }

    public Task DeleteAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        File.Delete(Path);
        return Task.CompletedTask;
    }
}
