// The app's Resource class, as .NET for Android generates it: its ids come from the designer assembly's ResourceConstant.
namespace Postcard.Mobile.Client.Sydatia.Android;

public partial class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant { }
