/*
 * Controller for HistoryViewModel that adds nothing beyond what its base class provides.
 */
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.History
{
	public class HistoryCrossController : BaseCrossController<HistoryViewModel>
	{
		public HistoryCrossController()
		{
		}
	}
}
