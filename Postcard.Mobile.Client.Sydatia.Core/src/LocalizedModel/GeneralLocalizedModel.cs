/*
 * Exposes the shared loading text, read from L each time Loading is accessed.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel
{
    public class GeneralLocalizedModel
    {
        public string Loading => L.mp_general_loading;
    }
}
