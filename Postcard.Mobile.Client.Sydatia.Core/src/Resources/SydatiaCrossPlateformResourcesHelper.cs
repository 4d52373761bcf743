/*
 * Sets the inherited Type to this class after the base constructor has run, replacing any value
 * the base assigned.
 */
using Microsoft.Extensions.DependencyInjection;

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
