// Stand-in for Microsoft.Maui.Essentials on this machine: storage for secrets.
namespace Microsoft.Maui.Storage;

public interface ISecureStorage
{
    Task<string> GetAsync(string key);

    Task SetAsync(string key, string value);

    bool Remove(string key);
}
