/*
 * Import-entry list items with an image resource id and label; empty subclasses tell video import
 * from photo import by type alone.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    public class ImportItem: IItem
    {
        public int ImageRessource { get; set; }
        
        public string Text { get; set; }
    }
    
    public class VideoImportItem: ImportItem
    {
    }
    
    public class PhotoImportItem: ImportItem
    {
    }
}
