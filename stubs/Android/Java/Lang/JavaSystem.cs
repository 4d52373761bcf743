// Stand-in for the Android platform on this machine: java.lang.System's properties; the web stack's user agent is this phone's.
namespace Java.Lang;

public static class JavaSystem
{
    public static string GetProperty(string key) => key == "http.agent" ? $"Dalvik/2.1.0 (Linux; U; Android 14; {Environment.MachineName})" : null;
}
