// Stand-in for Microsoft.Maui.Essentials on this machine: typed preferences.
namespace Microsoft.Maui.Storage;

public interface IPreferences
{
    T Get<T>(string key, T defaultValue);

    void Set<T>(string key, T value);
}
