/*
 * Localized history screen view model with no members beyond its base class.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.History
{
    public class HistoryViewModel : BaseRxViewModelLocalized<HistoryLocalizedModel>
    {
        public HistoryViewModel()
        {
        }
    }
}
