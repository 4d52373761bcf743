// Stand-in for the Android platform on this machine: reads a media file's facts with Debian's ffprobe (the ffmpeg package).
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

namespace Android.Media;

internal static class MediaProbe
{
    // The file's duration in milliseconds; null when ffprobe reads no duration from it (not a video or sound).
    public static long? DurationMillis(string path)
    {
        var start = new ProcessStartInfo("ffprobe") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var argument in new[] { "-v", "error", "-show_entries", "format=duration", "-of", "default=noprint_wrappers=1:nokey=1", "--", path })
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
            throw new InvalidOperationException("ffprobe is missing: install Debian's ffmpeg package.", e);
        }

        using (process)
        {
            var errors = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            _ = errors.Result;
            return process.ExitCode == 0 && double.TryParse(output.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)
                ? (long)Math.Round(seconds * 1000)
                : null;
        }
    }
}
