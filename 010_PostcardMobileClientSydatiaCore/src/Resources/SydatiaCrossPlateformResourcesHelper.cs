using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Core.CrossPlateformResources;

namespace Postcard.Mobile.Client.Sydatia.Core.Resources
{
    public class SydatiaCrossPlateformResourcesHelper : CrossPlateformResourcesHelper
    {
        public SydatiaCrossPlateformResourcesHelper() : base()
        {
            Type = typeof(SydatiaCrossPlateformResourcesHelper);
        }
    }
}
