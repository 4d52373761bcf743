/*
 * Writes a bitmap to a file as JPEG on a thread-pool thread.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Android.Graphics;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension;

public static class IBitmapExtension
{
    /// <summary>
    /// Saves the Bitmap with the specific settings for Android
    /// </summary>
    /// <remarks>
    /// https://stackoverflow.com/questions/39325720/xamarin-save-image-on-local-directory-as-jpg
    /// </remarks>
    public static Task CompressAsync(this IBitmap bitmap, string path, int quality = 90)
    {
        // Task.Run unwraps the inner task, so the returned task completes only after the file is
        // written and closed. Exceptions from File.Open or Compress surface on that task.
        return Task.Run(() =>
        {
            using var stream = File.Open(path, FileMode.Create, FileAccess.Write);
            // Android accepts a quality from 0 to 100. The default of 90 trades a little size for
            // detail.
            bitmap.ToNative().Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
            return Task.CompletedTask;
        });
    }
}
