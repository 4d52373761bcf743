/*
 * Binds the history view model to the shared cross-controller base with no extra state or methods.
 */
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.History;

namespace Postcard.Mobile.Client.Core.CrossControllers.History
{
    public class HistoryCrossController
        : BaseCrossController<HistoryViewModel>
    {
        public HistoryCrossController()
            : base()
        {
        }
    }
}
