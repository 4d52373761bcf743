// Stand-in for PCLExt.FileStorage on this machine: a file.
namespace PCLExt.FileStorage;

public interface IFile
{
    string Name { get; }

    string Path { get; }

    Task MoveAsync(string newPath, NameCollisionOption collisionOption, CancellationToken cancellationToken = default);

    Task DeleteAsync(CancellationToken cancellationToken = default);
}
