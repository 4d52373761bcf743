// Stand-in for PCLExt.FileStorage on this machine: the path of an item named inside a folder.
namespace PCLExt.FileStorage.Extensions;

internal static class FolderExtensions
{
    // An absolute name stands for itself, as Path.Combine has it.
    public static string PathOf(this IFolder folder, string name) => Path.Combine(folder.Path, name);
}
