// Stand-in for PCLExt.FileStorage on this machine: what creating an item does when one of that name exists.
namespace PCLExt.FileStorage;

public enum CreationCollisionOption
{
    OpenIfExists
}
