/*
 * A video tied to one card, with an optional duration and server id.
 */
using Quaritro.Models;

namespace Postcard.Mobile.Data.Entities
{
    public class Video : IMedia, IIdentifiable<int>
    {
        public int Id { get; set; }
        public string FileName { get; set; } = null!;
        public int? Duration { get; set; }
        public int? ServerId { get; set; }
        /// <summary>
        /// Stored as a raw long. Unlike Photo, Video has no DateTime property to convert it.
        /// </summary>
        public long? UpdloadedDate { get; set; }
        public virtual int CardId { get; set; }
        public virtual Card Card { get; set; } = null!;
    }
}
