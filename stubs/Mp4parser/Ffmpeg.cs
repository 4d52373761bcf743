// Stand-in for Mp4parser on this machine: runs Debian's ffprobe or ffmpeg (the ffmpeg package) and gives back what it printed.
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Googlecode.Mp4parser;

/// <summary>
/// Returns the program's standard output when it exits with code zero, and otherwise throws with
/// its trimmed standard error.
/// </summary>
internal static class Ffmpeg
{
    public static string Run(string program, IEnumerable<string> arguments)
    {
        var start = new ProcessStartInfo(program) { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var argument in arguments)
        {
            start.ArgumentList.Add(argument);
        }

        Process process;
        try
        {
            process = Process.Start(start)!;
        }
        catch (Win32Exception e)
        {
            throw new InvalidOperationException($"{program} is missing: install Debian's ffmpeg package.", e);
        }

        using (process)
        {
            var errors = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode == 0 ? output : throw new IOException($"{program} failed: {errors.Result.Trim()}");
        }
    }
}
