/*
 * Converts between System.Uri and Android.Net.Uri through their string forms, and turns a file
 * path into a file URI.
 */
using System.Runtime.CompilerServices;
using Android.Net;
using Java.IO;
using Uri = Android.Net.Uri;
using File = Java.IO.File;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension;

public static class UriExtensions
{
    /// <summary>
    /// OriginalString keeps the text exactly as it was given, without System.Uri's normalization.
    /// </summary>
    public static Uri ToAndroidUri(this System.Uri uri) => Uri.Parse(uri.OriginalString);
    
    public static System.Uri ToCSharpUri(this Uri uri) => new System.Uri(uri.ToString());
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Uri ToAndroidUri(this string path) => Uri.FromFile(new File(path));
}
