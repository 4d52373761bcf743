// Stand-in for PCLExt.FileStorage on this machine: the app's local root folder, the user's local application data folder.
using PCLExt.FileStorage.Paths;

namespace PCLExt.FileStorage.Folders;

public class LocalRootFolder : FolderFromPath
{
    public LocalRootFolder()
        : base(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create))
    {
    }
}
