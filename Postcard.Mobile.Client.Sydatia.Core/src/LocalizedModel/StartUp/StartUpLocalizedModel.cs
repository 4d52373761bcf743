/*
 * Declares a model with no members, so an instance exposes no texts.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.StartUp
{
    public class StartUpLocalizedModel
    {
    }
}
