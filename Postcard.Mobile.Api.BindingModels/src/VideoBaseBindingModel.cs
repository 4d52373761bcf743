/*
 * Holds a video file name, its duration as a TimeSpan and its size in bytes as a long.
 */
using System;

namespace Postcard.Mobile.Api.BindingModels
{
    public class VideoBaseBindingModel
    {
        public string FileName { get; set; }
        public TimeSpan Duration { get; set; }
        public long SizeInByte { get; set; }
    }
}
