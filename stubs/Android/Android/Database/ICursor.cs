// Stand-in for the Android platform on this machine: the rows a content query answers, read one at a time.
namespace Android.Database;

public interface ICursor : IDisposable
{
    bool MoveToFirst();

    bool MoveToNext();

    int GetColumnIndex(string columnName);

    int GetColumnIndexOrThrow(string columnName);

    string GetString(int columnIndex);

    long GetLong(int columnIndex);

    int GetInt(int columnIndex);
}
