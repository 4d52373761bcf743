// Stand-in for the Android platform on this machine: the phone's media store, the photos (JPEG, PNG) and videos of the folder the host gives it (sub-folders are buckets), with their content URIs and the columns the app reads; a video's duration comes from ffprobe.
using System.Globalization;
using Android.Media;

namespace Android.Provider;

public static class MediaStore
{
    public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
    public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";

    // The photo picker's action (AndroidX's PickVisualMedia contract starts it).
    public const string ActionPickImages = "android.provider.action.PICK_IMAGES";

    public const string ExtraOutput = "output";
    public const string VolumeExternal = "external";

    private const string Authority = "media";

    private static readonly HashSet<string> ImageExtensions = new(StringComparer.OrdinalIgnoreCase) { ".jpg", ".jpeg", ".png" };

    private static readonly HashSet<string> VideoExtensions = new(StringComparer.OrdinalIgnoreCase) { ".mp4", ".m4v", ".3gp", ".mov", ".webm", ".mkv" };

    private static readonly Dictionary<(string, DateTime), long?> Durations = new();

    // The folder whose photos and videos the store holds (the host sets it); none, an empty store.
    internal static string Folder { get; set; }

    // The store's items, newest first (as the photo picker shows them); ids follow the files' paths.
    internal static IReadOnlyList<Item> Items()
    {
        if (Folder == null || !Directory.Exists(Folder))
        {
            return Array.Empty<Item>();
        }

        return Directory.EnumerateFiles(Folder, "*", SearchOption.AllDirectories)
            .Where(f => ImageExtensions.Contains(System.IO.Path.GetExtension(f)) || VideoExtensions.Contains(System.IO.Path.GetExtension(f)))
            .Order(StringComparer.Ordinal)
            .Select((path, index) => new Item(index + 1, path))
            .OrderByDescending(i => i.DateTaken)
            .ThenBy(i => i.Path, StringComparer.Ordinal)
            .ToList();
    }

    // The file of a store item's content URI (content://media/external/images/media/<id>); null for any other URI.
    internal static string FileOf(Android.Net.Uri uri)
        => Table(uri) is { Id: { } id } ? Items().FirstOrDefault(i => i.Id == id)?.Path : null;

    // The rows of a store URI (a table, or one item of it) with the table's columns; null for a URI the store does not hold.
    internal static (string[] Columns, List<object[]> Rows)? Rows(Android.Net.Uri uri)
    {
        if (Table(uri) is not { } table)
        {
            return null;
        }

        var columns = table.Videos
            ? new[] { Video.Media.InterfaceConsts.Id, Video.Media.InterfaceConsts.Data, Video.VideoColumns.DateTaken, Video.Media.InterfaceConsts.BucketId, Video.Media.InterfaceConsts.BucketDisplayName, Video.Media.InterfaceConsts.Duration }
            : new[] { Video.Media.InterfaceConsts.Id, Video.Media.InterfaceConsts.Data, Video.VideoColumns.DateTaken, Video.Media.InterfaceConsts.BucketId, Video.Media.InterfaceConsts.BucketDisplayName };
        var rows = Items()
            .Where(i => i.IsVideo == table.Videos && (table.Id == null || i.Id == table.Id))
            .Select(i => new object[] { i.Id, i.Path, i.DateTaken, i.BucketId, i.Bucket, table.Videos ? Duration(i.Path) : null }[..columns.Length])
            .ToList();
        return (columns, rows);
    }

    // content://media/<volume>/images|video/media[/<id>]
    private static (bool Videos, long? Id)? Table(Android.Net.Uri uri)
    {
        var text = uri?.ToString();
        if (text == null || !text.StartsWith($"content://{Authority}/", StringComparison.Ordinal))
        {
            return null;
        }

        var segments = uri.Path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (segments.Length is < 3 or > 4 || segments[0] != VolumeExternal || segments[1] is not ("images" or "video") || segments[2] != "media")
        {
            return null;
        }

        long? id = null;
        if (segments.Length == 4)
        {
            if (!long.TryParse(segments[3], NumberStyles.None, CultureInfo.InvariantCulture, out var parsed))
            {
                return null;
            }

            id = parsed;
        }

        return (segments[1] == "video", id);
    }

    private static long? Duration(string path)
    {
        var key = (path, File.GetLastWriteTimeUtc(path));
        lock (Durations)
        {
            if (!Durations.TryGetValue(key, out var duration))
            {
                Durations[key] = duration = MediaProbe.DurationMillis(path);
            }

            return duration;
        }
    }

    private static Android.Net.Uri ContentUri(string volumeName, string table) => Android.Net.Uri.Parse($"content://{Authority}/{volumeName}/{table}/media");

    public static class Images
    {
        public static class Media
        {
            public static Android.Net.Uri ExternalContentUri => GetContentUri(VolumeExternal);

            public static Android.Net.Uri GetContentUri(string volumeName) => ContentUri(volumeName, "images");
        }
    }

    public static class Video
    {
        public static class Media
        {
            public static Android.Net.Uri ExternalContentUri => GetContentUri(VolumeExternal);

            public static Android.Net.Uri GetContentUri(string volumeName) => ContentUri(volumeName, "video");

            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string Data = "_data";
                public const string BucketId = "bucket_id";
                public const string BucketDisplayName = "bucket_display_name";
                public const string Duration = "duration";
            }
        }

        public static class VideoColumns
        {
            public const string DateTaken = "datetaken";
        }
    }

    // A photo or video of the store: its file, when it was taken (the file's time), its bucket (the folder it is in).
    internal sealed class Item
    {
        public Item(long id, string path)
        {
            Id = id;
            Path = path;
            IsVideo = VideoExtensions.Contains(System.IO.Path.GetExtension(path));
            DateTaken = new DateTimeOffset(File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds();
            var folder = System.IO.Path.GetDirectoryName(path)!;
            Bucket = System.IO.Path.GetFileName(folder);
            BucketId = JavaHashCode(folder.ToLowerInvariant());
        }

        public long Id { get; }

        public string Path { get; }

        public bool IsVideo { get; }

        public long DateTaken { get; }

        public string Bucket { get; }

        // As Android computes it: the hash of the folder's lower-case path.
        public int BucketId { get; }

        public Android.Net.Uri ContentUri => Android.Net.Uri.Parse($"{(IsVideo ? Video.Media.ExternalContentUri : Images.Media.ExternalContentUri)}/{Id}");

        private static int JavaHashCode(string text)
        {
            var hash = 0;
            foreach (var c in text)
            {
                hash = unchecked((31 * hash) + c);
            }

            return hash;
        }
    }
}
