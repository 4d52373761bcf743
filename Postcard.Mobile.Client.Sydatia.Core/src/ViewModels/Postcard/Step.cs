/*
 * Lists the postcard steps, with implicit values from Video 0 to Resend 5.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public enum Step
{
    Video, 
    Layout, 
    Photo,
    Customization,
    Verso, 
    Resend
}
