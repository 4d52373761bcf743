// Stand-in for Microsoft.Maui.Essentials on this machine: secrets kept in secure-storage.json in the app data folder, readable by its owner only.
namespace Microsoft.Maui.Storage;

public static class SecureStorage
{
    public static ISecureStorage Default { get; } = new FileSecureStorage();

    private sealed class FileSecureStorage : ISecureStorage
    {
        private readonly JsonFileStore store = new("secure-storage.json", true);

        public Task<string> GetAsync(string key) => Task.FromResult(store.TryGet(key, out string value) ? value : null);

        public Task SetAsync(string key, string value)
        {
            store.Set(key, value);
            return Task.CompletedTask;
        }

        public bool Remove(string key) => store.Remove(key);
    }
}
