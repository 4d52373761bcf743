// The resource ids (const ints in the nested classes of ResourceConstant) are generated at build time from the app's Resources/ with aapt (see generate_designer.py).
namespace _Microsoft.Android.Resource.Designer
{
    public partial class Resource
    {
    }
}
