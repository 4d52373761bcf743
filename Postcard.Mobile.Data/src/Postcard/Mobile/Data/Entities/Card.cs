/*
 * A stored postcard with its message, long-valued timestamps, optional upload and order data, the
 * linked photo and video, font settings and links to its recipients.
 */
using System.Collections.Generic;
using Quaritro.Models;
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Data.Entities
{
    public class Card : IIdentifiable<int>
    {
        public int Id { get; set; }
        public string? Message { get; set; }
        public long CreationDate { get; set; }
        public long? UploadedDate { get; set; }
        public long OrderedDate { get; set; }
        public int? OrderId { get; set; }

        public int PhotoId { get; set; }
        public Photo? Photo { get; set; }

        public int VideoId { get; set; }
        public Video? Video { get; set; }

        public FontSettings? FontSettings { get; set; }

        /// <summary>
        /// Starts as an empty set on a new card.
        /// </summary>
        public ICollection<CardAddress> CardAddresses { get; set; } = new HashSet<CardAddress>();
    }
}
