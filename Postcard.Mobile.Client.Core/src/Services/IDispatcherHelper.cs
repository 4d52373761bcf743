/*
 * Takes an Action to dispatch toward the UI; the void return means callers cannot await it.
 */
namespace Postcard.Mobile.Client.Core.Services
{
    public interface IDispatcherHelper
    {
        void CheckBeginInvokeOnUI(Action action);
    }
}
