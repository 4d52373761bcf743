/*
 * Reports an exception with optional string metadata, which defaults to null.
 */
namespace Postcard.Mobile.Client.Core.Services
{
    public interface ICrashTrackerService
    {
        void TrackError(Exception ex, Dictionary<string, string>? metaData = null);
    }
}
