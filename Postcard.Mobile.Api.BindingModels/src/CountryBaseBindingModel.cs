/*
 * Empty base type extended by CountryBindingModel; it adds no members itself.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class CountryBaseBindingModel
    {
    }
}
