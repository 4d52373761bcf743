/*
 * Empty abstract base shared by the postcard flow's parameter types.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard
{
    public abstract class ParametersModel
    {
    }
}
