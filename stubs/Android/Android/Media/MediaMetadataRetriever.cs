// Stand-in for the Android platform on this machine: reads a video's metadata (its duration) with ffprobe.
using System.Globalization;
using Android.Content;

namespace Android.Media;

public class MediaMetadataRetriever : Java.Lang.Object
{
    private string path;

    public Task SetDataSourceAsync(Context context, Android.Net.Uri uri)
    {
        var file = ContentResolver.FileOf(uri);
        if (!File.Exists(file))
        {
            return Task.FromException(new Java.Lang.IllegalArgumentException($"No file at {uri}"));
        }

        path = file;
        return Task.CompletedTask;
    }

    public void SetDataSource(string path)
    {
        if (!File.Exists(path))
        {
            throw new Java.Lang.IllegalArgumentException($"No file at {path}");
        }

        this.path = path;
    }

    // The value of the key as text, null when the file has none.
    public string ExtractMetadata(MetadataKey keyCode) => keyCode switch
    {
        MetadataKey.Duration => MediaProbe.DurationMillis(path ?? throw new Java.Lang.IllegalStateException("No data source set."))?.ToString(CultureInfo.InvariantCulture),
        _ => null,
    };

    public void Release() => path = null;
}

public enum MetadataKey
{
    Duration = 9,
}
