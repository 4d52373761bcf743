using _Microsoft.Android.Resource.Designer;

namespace Postcard.Mobile.Client.Core.Android;

public class Resource : _Microsoft.Android.Resource.Designer.Resource { }
