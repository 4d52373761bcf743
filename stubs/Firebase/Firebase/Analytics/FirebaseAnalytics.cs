// Stand-in for Firebase Analytics on this machine: keeps the events the app logs (name and parameters); nothing is sent.
using Android.Content;
using Android.OS;

namespace Firebase.Analytics;

public class FirebaseAnalytics : Java.Lang.Object
{
    private static readonly FirebaseAnalytics Instance = new();
    private readonly List<(string Name, Bundle Parameters)> events = new();

    public IReadOnlyList<(string Name, Bundle Parameters)> Events => events;

    public static FirebaseAnalytics GetInstance(Context context) => Instance;

    public void LogEvent(string name, Bundle parameters) => events.Add((name, parameters));

    public static class Event
    {
        public const string ScreenView = "screen_view";
    }

    public static class Param
    {
        public const string ScreenClass = "screen_class";
        public const string ScreenName = "screen_name";
    }
}
