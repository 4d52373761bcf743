/*
 * Pairs a display title and icon string with a PostcardBottomSourceType value.
 */
using Postcard.Mobile.Client.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Core.Models;

public class CameraFeature
{
    public string Title { get; set; }
    public string Icone { get; set; }
    public PostcardBottomSourceType PostcardBottomSourceType { get; set; }
}
