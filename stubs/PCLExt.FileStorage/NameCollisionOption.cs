// Stand-in for PCLExt.FileStorage on this machine: what moving an item does when one stands at its new name.
namespace PCLExt.FileStorage;

public enum NameCollisionOption
{
    ReplaceExisting
}
