// The resource ids (const ints in nested classes) come with the app's resources: the Android app generates them from its Resources/ with aapt.
namespace _Microsoft.Android.Resource.Designer
{
    public partial class Resource
    {
    }
}
