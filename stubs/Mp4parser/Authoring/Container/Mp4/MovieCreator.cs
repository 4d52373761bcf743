// Stand-in for Mp4parser on this machine: reads a movie file's video and sound tracks with ffprobe: each packet a sample, its key frames the sync samples, the stream's time base the timescale.
using System.Globalization;
using System.Text.Json;

namespace Com.Googlecode.Mp4parser.Authoring.Container.Mp4;

public static class MovieCreator
{
    public static Movie Build(IDataSource dataSource)
    {
        // Only a file-backed data source is read here; mp4parser's MovieCreator reads MP4 boxes
        // from any DataSource.
        var file = (dataSource as FileDataSourceViaHeapImpl ?? throw new NotSupportedException("Mp4parser here reads movie files only.")).File;
        using var probe = JsonDocument.Parse(Ffmpeg.Run("ffprobe", new[] { "-v", "error", "-show_entries", "stream=index,codec_type,time_base:packet=stream_index,duration,flags", "-of", "json", "--", file }));
        var packets = probe.RootElement.TryGetProperty("packets", out var list) ? list.EnumerateArray().ToList() : new List<JsonElement>();
        var tracks = new List<ITrack>();
        foreach (var stream in probe.RootElement.GetProperty("streams").EnumerateArray())
        {
            if (stream.GetProperty("codec_type").GetString() is not ("video" or "audio"))
            {
                continue;
            }

            var index = stream.GetProperty("index").GetInt32();
            var timeBase = stream.GetProperty("time_base").GetString()!.Split('/');
            // A stream whose time base is not 1/N throws here, where mp4parser takes each track's
            // timescale from the file's own boxes.
            if (timeBase[0] != "1")
            {
                throw new NotSupportedException($"Stream {index} of {file} has a time base of {string.Join('/', timeBase)}, no MP4 timescale.");
            }

            var samples = packets.Where(p => p.GetProperty("stream_index").GetInt32() == index).ToList();
            var durations = samples.Select(p => p.TryGetProperty("duration", out var d) ? d.GetInt64() : 0).ToArray();
            var sync = samples.Select((p, i) => (Key: p.GetProperty("flags").GetString()!.Contains('K'), Number: i + 1L)).Where(s => s.Key).Select(s => s.Number).ToArray();
            tracks.Add(new Mp4TrackImpl(file, index, long.Parse(timeBase[1], CultureInfo.InvariantCulture), durations, sync.Length == samples.Count ? null : sync));
        }

        return new Movie(tracks);
    }
}
