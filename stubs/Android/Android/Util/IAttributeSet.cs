// Stand-in for the Android platform on this machine: the attributes a layout gives a view it creates.
namespace Android.Util;

public interface IAttributeSet
{
    // The attribute's text as the layout XML writes it, or null; namespaceUri is the android or the app (res-auto) namespace.
    string GetAttributeValue(string namespaceUri, string name);
}
