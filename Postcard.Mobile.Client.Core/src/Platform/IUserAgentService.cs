/*
 * Exposes a read-only user agent string.
 */
namespace Postcard.Mobile.Client.Core.Platform;

public interface IUserAgentService
{
    string UserAgent { get; }
}
