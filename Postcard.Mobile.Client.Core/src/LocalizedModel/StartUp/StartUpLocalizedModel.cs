/*
 * The class declares no members, so an instance carries neither state nor text.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.StartUp
{
    public class StartUpLocalizedModel
    {
    }
}
