// Stand-in for Firebase Crashlytics on this machine: keeps the log lines, recorded errors, custom keys and user id the app gives it; nothing is sent.
namespace Firebase.Crashlytics;

public class FirebaseCrashlytics : Java.Lang.Object
{
    private readonly List<string> logs = new();
    private readonly List<Java.Lang.Throwable> exceptions = new();
    private readonly Dictionary<string, string> customKeys = new();

    public static FirebaseCrashlytics Instance { get; } = new();

    public bool CrashlyticsCollectionEnabled { get; set; }

    public string UserId { get; private set; }

    public IReadOnlyList<string> Logs => logs;

    public IReadOnlyList<Java.Lang.Throwable> Exceptions => exceptions;

    public void Log(string message) => logs.Add(message);

    public void RecordException(Java.Lang.Throwable throwable) => exceptions.Add(throwable);

    public void SetCustomKey(string key, string value) => customKeys[key] = value;

    public void SetUserId(string identifier) => UserId = identifier;
}
