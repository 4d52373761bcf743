// Stand-in for the Android platform on this machine: queries of the phone's media store, the one content provider here (the projected columns, in the order asked); a URI of another provider answers null, as Android does.
using Android.Database;
using Android.Provider;

namespace Android.Content;

public partial class ContentResolver
{
    public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
    {
        if (MediaStore.Rows(uri) is not { } table)
        {
            return null;
        }

        if (selection != null)
        {
            throw new NotSupportedException("The media store here answers queries without a selection.");
        }

        int ColumnIndex(string column) => Array.IndexOf(table.Columns, column) is var index and >= 0 ? index : throw new Java.Lang.IllegalArgumentException($"Invalid column {column}");

        var columns = projection ?? table.Columns;
        var indexes = columns.Select(ColumnIndex).ToArray();
        IEnumerable<object[]> rows = table.Rows;
        IOrderedEnumerable<object[]> ordered = null;
        foreach (var term in (sortOrder ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var words = term.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var index = ColumnIndex(words[0]);
            var descending = words.Length > 1 && words[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
            Func<object[], object> key = row => row[index];
            ordered = (ordered, descending) switch
            {
                (null, false) => rows.OrderBy(key, Comparer<object>.Default),
                (null, true) => rows.OrderByDescending(key, Comparer<object>.Default),
                (_, false) => ordered.ThenBy(key, Comparer<object>.Default),
                (_, true) => ordered.ThenByDescending(key, Comparer<object>.Default),
            };
        }

        return new MatrixCursor(columns, (ordered ?? rows).Select(row => indexes.Select(i => row[i]).ToArray()).ToList());
    }

    // The file a URI names: a media store item's, else the URI's path (a file: URI or a plain path).
    internal static string FileOf(Android.Net.Uri uri) => MediaStore.FileOf(uri) ?? uri.Path;
}
