/*
 * Cuts an MP4 file to a time range with the mp4parser library and writes the result to another
 * file. GenVideoUsingMp4Parser first moves the requested start and end onto sync-sample times of
 * the single track that has sync samples, if there is one, using CorrectTimeToSyncSample. It then
 * turns those times into sample indices for every track and crops each track to them. The cropped
 * tracks are written to the destination as a new movie, and only then does the finish callback
 * run, on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Java.Lang;
using Com.Googlecode.Mp4parser;
using Com.Googlecode.Mp4parser.Authoring;
using Com.Googlecode.Mp4parser.Authoring.Builder;
using Com.Googlecode.Mp4parser.Authoring.Container.Mp4;
using Com.Googlecode.Mp4parser.Authoring.Tracks;
using Java.IO;
using Java.Nio.Channels;
using IDataSource = Com.Googlecode.Mp4parser.IDataSource;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Video
{
    public static class TrimHelpers
    {
        /// <summary>
        /// Blocks until the file is written. Any error is rethrown to the caller, and callOnFinish
        /// is then not invoked.
        /// </summary>
        public static void GenVideoUsingMp4Parser(
            string src, string dest, TimeSpan startMs, TimeSpan endMs, System.Action callOnFinish)
        {
            try
            {
                using (Movie movie = MovieCreator.Build((IDataSource)new FileDataSourceViaHeapImpl(src)))
                {
                    IList<ITrack> tracks = movie.Tracks;
                    // The original tracks stay in tracks while the movie is emptied, so that only
                    // the cropped copies are added back below.
                    movie.Tracks = new List<ITrack>();
                    double correctStartTimeSec = startMs.TotalSeconds;
                    double correctEndTimeSec = endMs.TotalSeconds;
                    // Set once a track has corrected the times, so a second track with sync
                    // samples throws instead of shifting the times again.
                    bool timeCorrected = false;

                    // Here we try to find a track that has sync samples. Since we can only start decoding
                    // at such a sample we SHOULD make sure that the start of the new fragment is exactly
                    // such a frame
                    foreach (Com.Googlecode.Mp4parser.Authoring.ITrack track in tracks)
                    {
                        if (track.GetSyncSamples() != null && track.GetSyncSamples().Length > 0)
                        {
                            if (timeCorrected)
                            {
                                // This exception here could be a false positive in case we have multiple tracks
                                // with sync samples at exactly the same positions. E.g. a single movie containing
                                // multiple qualities of the same video (Microsoft Smooth Streaming file)
                                throw new RuntimeException("The startTime has already been corrected by another track with SyncSample. Not Supported.");
                            }

                            // The start moves back to a sync sample at or before it, and the end
                            // moves forward to the first sync sample after it, so the cut can only
                            // widen. These times then apply to every track, including tracks
                            // without sync samples.
                            correctStartTimeSec = CorrectTimeToSyncSample(track, correctStartTimeSec, false);
                            correctEndTimeSec = CorrectTimeToSyncSample(track, correctEndTimeSec, true);
                            timeCorrected = true;
                        }
                    }

                    foreach (ITrack track in tracks)
                    {
                        long currentSample = 0;
                        double currentTime = 0;
                        double lastTime = -1;
                        long startSample1 = -1;
                        long endSample1 = -1;

                        for (int i = 0; i < track.GetSampleDurations().Length; i++)
                        {
                            long delta = track.GetSampleDurations()[i];

                            // The currentTime > lastTime check skips a sample that starts at the
                            // same time as the one before it. Example: with timescale 1000,
                            // 500-unit durations and a start of 1.2 s, the start times are 0, 0.5,
                            // 1.0 and 1.5 s, so startSample1 ends as 2.
                            if (currentTime > lastTime && currentTime <= correctStartTimeSec)
                            {
                                // current sample is still before the new starttime
                                startSample1 = currentSample;
                            }
                            // endSample1 likewise ends as the last sample starting at or before
                            // the corrected end. Either index stays -1 only if its time is below
                            // zero or the track has no samples.
                            if (currentTime > lastTime && currentTime <= correctEndTimeSec)
                            {
                                // current sample is after the new start time and still before the new endtime
                                endSample1 = currentSample;
                            }
                            lastTime = currentTime;
                            currentTime += (double)delta / (double)track.TrackMetaData.Timescale;
                            currentSample++;
                        }
                        movie.AddTrack(new AppendTrack(new CroppedTrack(track, startSample1, endSample1)));
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    try
                    {
                        using (FileOutputStream fos = new FileOutputStream(dest))
                        {
                            using (FileChannel fc = fos.Channel)
                            {
                                var mp4file = new DefaultMp4Builder().Build(movie);
                                mp4file.WriteContainer((IWritableByteChannel)fc);
                            }
                        }
                    }
                    catch (System.Exception ex2)
                    {
                        throw ex2;
                    }
                }

                // Reached only after the file is written and the movie is disposed. A null
                // callback is allowed.
                callOnFinish?.Invoke();
            }
            catch (System.Exception ex1)
            {
                throw ex1;
            }
        }

        /// <summary>
        /// Returns a sync-sample time in seconds. With next true, it is the first sync sample later
        /// than cutHere; otherwise it is the sync sample before that one. If none is later, it
        /// returns the last sync sample. Example with sync samples at 0, 2 and 4 s: cutHere 3.1
        /// gives 4 or 2, and cutHere 5 gives 4 either way.
        /// </summary>
        private static double CorrectTimeToSyncSample(ITrack track, double cutHere, bool next)
        {
            long[] syncSamples = track.GetSyncSamples().ToArray();
            double[] timeOfSyncSamples = new double[syncSamples.Length];
            long currentSample = 0;
            double currentTime = 0;
            foreach (long delta in track.GetSampleDurations().ToArray())
            {
                // Sync sample numbers start at 1 and must be sorted for the binary search, hence
                // currentSample + 1. A hit stores that sample's start time at the same index.
                int index = Array.BinarySearch(syncSamples, currentSample + 1);
                if (index >= 0)
                {
                    timeOfSyncSamples[index] = currentTime;
                }
                currentTime += (double)delta / (double)track.TrackMetaData.Timescale;
                currentSample++;
            }
            // previous starts at 0, so with next false a cut before the first sync sample goes
            // back to time 0.
            double previous = 0;
            foreach (double timeOfSyncSample in timeOfSyncSamples)
            {
                if (timeOfSyncSample > cutHere)
                {
                    return next ? timeOfSyncSample : previous;
                }
                previous = timeOfSyncSample;
            }
            return timeOfSyncSamples[timeOfSyncSamples.Length - 1];
        }
    }
}
