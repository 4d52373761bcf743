// Stand-in for the Android platform on this machine: the system log, written to the host's standard error when POSTCARD_LOG is set.
namespace Android.Util;

public static class Log
{
    public static int Debug(string tag, string msg) => Write("D", tag, msg);

    public static int Info(string tag, string msg) => Write("I", tag, msg);

    public static int WriteLine(LogPriority priority, string tag, string msg) => Write(priority.ToString()[..1], tag, msg);

    private static int Write(string level, string tag, string msg)
    {
        if (Environment.GetEnvironmentVariable("POSTCARD_LOG") != null)
        {
            Console.Error.WriteLine($"{level}/{tag}: {msg}");
        }

        return 0;
    }
}

public enum LogPriority
{
    Verbose = 2,
    Debug = 3,
    Info = 4,
    Warn = 5,
    Error = 6,
    Assert = 7,
}
