/*
 * Turns image sources into file paths for JSON and back. When writing, the base class calls
 * GetFilePathToWrite, which either reuses an existing file Uri's path or encodes the image as JPEG
 * under BasePath. When reading, GetImageSourceFromFilePath wraps the stored path in a file Uri
 * source.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Newtonsoft.Json;


using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;


#pragma warning disable IDE0034

namespace Quaritro.Xamarin.PhotoEditor.Serialization;

#pragma warning restore IDE0034

/// <inheritdoc />
public class
   FileImageSourceJsonConverter : FileImageSourceJsonConverterBase
{
   /// <inheritdoc />
   public FileImageSourceJsonConverter(string basePath
      , FileImageSourceJsonConverterOptions? options = null)
      : base(basePath, options) { }

   /// <inheritdoc />
   protected override string GetFilePathToWrite(IImageSource iImageSource)
   {
      var absoluteFilePath = string.Empty;

      switch (iImageSource)
      {
         /*
          Try to use the image file itself
         */
         case UriImageSource uriImageSource:
            // Nothing is written here; the existing file path is stored as is.
            absoluteFilePath = uriImageSource.Uri.Path!;

            break;
         // The empty property pattern matches any non-null source, so only null reaches default.
         case { } imageSource:
            {
              // The file name comes from Options, so the same name for two images targets one
              // file.
              var         iImageSourceFileName = Options.FileNameProvider(imageSource);
              var         filePathToWrite      = Path.Combine(BasePath, iImageSourceFileName);
              FileStream? photoStream          = new(filePathToWrite, FileMode.Create);

              // The stream is disposed when this block ends, after Compress has written the JPEG.
              using var photoStreamDisposable = photoStream;
              
              imageSource.GetImage().ToNative()
                          .Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg!
                             , Options.JpegQuality
                             , photoStreamDisposable);

              ArgumentException.ThrowIfNullOrWhiteSpace(filePathToWrite, "path");

              // Parsing and taking Path keeps only the path part of the written location.
              absoluteFilePath = Android.Net.Uri.Parse(filePathToWrite)
                 .Path!;
             }

             break;
        default: throw new InvalidOperationException();
      }

      return absoluteFilePath;
   }

   /// <inheritdoc />
   protected override IImageSource GetImageSourceFromFilePath(string absoluteFilePath)
   {
      // This reverses GetFilePathToWrite by turning the stored path back into a file Uri source.
      var filePath2 = new Java.IO.File(absoluteFilePath);

      return new UriImageSource(Android.Net.Uri.FromFile(filePath2), new ImageSourceOption());
   }
}
