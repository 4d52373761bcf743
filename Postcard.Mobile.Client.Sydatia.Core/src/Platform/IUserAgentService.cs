/*
 * Declares a read-only UserAgent string that the implementer supplies.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Platform;

public interface IUserAgentService
{
    string UserAgent { get; }
}
