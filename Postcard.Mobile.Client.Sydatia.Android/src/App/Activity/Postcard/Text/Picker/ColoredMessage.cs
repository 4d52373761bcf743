/*
 * Pairs a text with its color for passing to and from the text picker.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker;

public class ColoredMessage
{
    public string Message { get; set; }

    public System.Drawing.Color Color { get; set; }
}
