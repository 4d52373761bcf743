/*
 * A history view model with no members beyond its localized base.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.History;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.History
{
    public class HistoryViewModel : BaseRxViewModelLocalized<HistoryLocalizedModel>
    {
    }
}
