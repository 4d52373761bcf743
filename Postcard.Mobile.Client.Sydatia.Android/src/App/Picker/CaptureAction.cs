/*
 * Says whether a capture should produce an image or a video.
 */
using Android.Net;
using AndroidX.Core.Content;
using Java.IO;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker;

public enum CaptureAction
{
    Image,
    Video
}
