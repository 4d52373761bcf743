/*
 * Adds cursor helpers that look up a column by name and then read its string, long or int value;
 * the int reader returns its value as a long.
 */
using Android.Database;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public static class CursorExtensions
{
    public static string GetString(this ICursor cursor, string columnName)
    {
        var columnIndex = cursor.GetColumnIndex(columnName);
        return cursor.GetString(columnIndex);
    }

    public static long GetLong(this ICursor cursor, string columnName)
    {
        var columnIndex = cursor.GetColumnIndex(columnName);
        return cursor.GetLong(columnIndex);
    }

    public static long GetInt(this ICursor cursor, string columnName)
    {
        var columnIndex = cursor.GetColumnIndex(columnName);
        return cursor.GetInt(columnIndex);
    }
}
