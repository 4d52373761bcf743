/*
 * Builds a price alert with two titled sections, named by the localized keys for Belgian and
 * foreign sending. Each section is a multi-line text filled from localized format strings, and
 * only a continue action is set.
 */
using System.Runtime.Serialization;
using System.Text;

namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertCreditsPricesViewModel : AlertViewModel
    {
        private string PhotoCardBelgium => LocalizedModel.SendingPhotoCardBelgium;
        private string PriorCardBelgium => LocalizedModel.SendingPriorCardBelgium;
        private string VideoCardBelgium => LocalizedModel.SendingVideoCardBelgium;
        private string PhotoCardForeign => LocalizedModel.SendingPhotoCardForeign;
        private string VideoCardForeign => LocalizedModel.SendingVideoCardForeign;

        /// <summary>
        /// Titles read the localized model on every access; the two content strings are fixed once
        /// in the constructor.
        /// </summary>
        [DataMember]
        public string SendingBelgiumTitle => LocalizedModel.SendingBelgium;

        [DataMember]
        public string SendingBelgiumContent { get; set; }

        [DataMember]
        public string SendingForeignTitle => LocalizedModel.SendingForeign;

        [DataMember]
        public string SendingForeignContent { get; set; }

        public AlertCreditsPricesViewModel()
        {
            var builder = new StringBuilder();
            // Each template receives its number through string.Format under the current culture,
            // so 0.25 may render as 0,25; AppendLine also leaves a line break after the last row.
            builder.AppendLine(string.Format(PhotoCardBelgium, 1));
            builder.AppendLine(string.Format(PriorCardBelgium, 0.25));
            builder.AppendLine(string.Format(VideoCardBelgium, 0.25));
            SendingBelgiumContent = builder.ToString();
            // Clearing the reused builder keeps the Belgian rows out of the foreign section.
            builder.Clear();     
            builder.AppendLine(string.Format(PhotoCardForeign, 1.5));
            builder.AppendLine(string.Format(VideoCardForeign, 0.25));
            SendingForeignContent = builder.ToString();
            AlertActionOneType = AlertActionType.Continue;
        }
    }
}
