// Stand-in for the Android platform on this machine: the attributes a layout gives a view it creates.
namespace Android.Util;

public interface IAttributeSet
{
}
