// Stand-in for the Android platform on this machine: queries of the phone's providers, its media store and its contacts (the projected columns, in the order asked, of the rows whose columns equal the selection's arguments); a URI of another provider answers null, as Android does.
using System.Globalization;
using Android.Database;
using Android.Provider;

namespace Android.Content;

public partial class ContentResolver
{
    public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
    {
        if ((MediaStore.Rows(uri) ?? ContactsContract.Rows(uri)) is not { } table)
        {
            return null;
        }

        int ColumnIndex(string column) => Array.IndexOf(table.Columns, column) is var index and >= 0 ? index : throw new Java.Lang.IllegalArgumentException($"Invalid column {column}");

        var terms = (selection ?? string.Empty).Split(" AND ", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (terms.Any(t => !t.EndsWith("= ?", StringComparison.Ordinal)))
        {
            throw new NotSupportedException("The providers here answer selections of the form \"column = ? AND column = ?\".");
        }

        var filters = terms.Select((t, i) => (Index: ColumnIndex(t[..t.IndexOf('=')].Trim()), Value: selectionArgs[i])).ToList();
        var columns = projection ?? table.Columns;
        var indexes = columns.Select(ColumnIndex).ToArray();
        var rows = table.Rows.Where(row => filters.All(f => Convert.ToString(row[f.Index], CultureInfo.InvariantCulture) == f.Value));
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
