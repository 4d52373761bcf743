/*
 * Common ReactiveObject base that the view models derive from. It adds no members.
 */
using ReactiveUI;

namespace Postcard.Mobile.Client.Core.ViewModels
{
    public class BaseRxViewModel : ReactiveObject
    {
        protected BaseRxViewModel()
        {
        }
    }
}
