/*
 * Names the two card sides with explicit values: Recto 0 and Verso 1.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public enum Page
{
    Recto = 0, 
    Verso = 1
}
