/*
 * Exposes one loading text as an instance property, read from L on each access.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel
{
    public class GeneralLocalizedModel
    {
        public string Loading => L.mp_general_loading;
    }
}
