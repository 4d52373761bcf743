// Stand-in for the Android platform on this machine: a cursor over rows held in memory (a provider's answer); values read as another type are converted as SQLite's cursor does.
using System.Globalization;

namespace Android.Database;

internal sealed class MatrixCursor : Java.Lang.Object, ICursor
{
    private readonly string[] columns;
    private readonly IReadOnlyList<object[]> rows;
    private int position = -1;

    public MatrixCursor(string[] columns, IReadOnlyList<object[]> rows)
    {
        this.columns = columns;
        this.rows = rows;
    }

    public bool MoveToFirst() => MoveTo(0);

    public bool MoveToNext() => MoveTo(position + 1);

    /// <summary>
    /// Names are matched exactly and case-sensitively here, while Android's cursors ignore case and
    /// drop a "table." prefix.
    /// </summary>
    public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);

    public int GetColumnIndexOrThrow(string columnName)
    {
        var index = GetColumnIndex(columnName);
        return index >= 0 ? index : throw new Java.Lang.IllegalArgumentException($"column '{columnName}' does not exist. Available columns: [{string.Join(", ", columns)}]");
    }

    public string GetString(int columnIndex) => Value(columnIndex) is { } value ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;

    /// <summary>
    /// A double rounds to the nearest value here (3.7 gives 4), while Android truncates it (3.7
    /// gives 3).
    /// </summary>
    public long GetLong(int columnIndex) => Value(columnIndex) is { } value ? Convert.ToInt64(value, CultureInfo.InvariantCulture) : 0;

    public int GetInt(int columnIndex) => unchecked((int)GetLong(columnIndex));

    private bool MoveTo(int row)
    {
        position = Math.Clamp(row, -1, rows.Count);
        return position >= 0 && position < rows.Count;
    }

    private object Value(int columnIndex)
    {
        if (position < 0 || position >= rows.Count)
        {
            throw new Java.Lang.IndexOutOfBoundsException($"Index {position} requested, with a size of {rows.Count}");
        }

        if (columnIndex < 0 || columnIndex >= columns.Length)
        {
            throw new Java.Lang.IndexOutOfBoundsException($"Requested column: {columnIndex}, # of columns: {columns.Length}");
        }

        return rows[position][columnIndex];
    }
}
