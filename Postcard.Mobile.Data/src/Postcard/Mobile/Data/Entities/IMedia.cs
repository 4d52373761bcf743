/*
 * A media file with an int Id, an optional server id and upload time, linked to exactly one card.
 */
using Quaritro.Models;

namespace Postcard.Mobile.Data.Entities
{
    public interface IMedia : IIdentifiable<int>
    {
        string FileName { get; set; }
        int? ServerId { get; set; }
        long? UpdloadedDate { get; set; }

        int CardId { get; set; }
        Card Card { get; set; }
    }
}
