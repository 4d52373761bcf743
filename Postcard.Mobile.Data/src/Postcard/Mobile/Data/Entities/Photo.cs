/*
 * A photo tied to one card. UploadedDateTime turns the raw UpdloadedDate value into a DateTime,
 * and stays null when no upload date is set.
 */
using System;
using Quaritro.Models;

namespace Postcard.Mobile.Data.Entities
{
    public class Photo : IMedia, IIdentifiable<int>
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public int? ServerId { get; set; }
        public long? UpdloadedDate { get; set; }
        public DateTime? UploadedDateTime
        {
            get
            {
                if (this.UpdloadedDate is null) return null;

                // The long is read as ticks, so a value of 0 gives midnight on 1 January of year
                // 1.
                return new DateTime(UpdloadedDate!.Value);
            }
        }

        public virtual int CardId { get; set; }
        public virtual Card Card { get; set; } = null!;
        public string? Transforms { get; set; }
    }
}
