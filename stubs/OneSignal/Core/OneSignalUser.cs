// Stand-in for OneSignalSDK.DotNet on this machine: the aliases and tags given for the device's user, kept in memory.
using System.Collections.Concurrent;

namespace OneSignalSDK.DotNet.Core;

public class OneSignalUser
{
    public ConcurrentDictionary<string, string> Aliases { get; } = new();

    public ConcurrentDictionary<string, string> Tags { get; } = new();

    public void AddAlias(string label, string id) => Aliases[label] = id;

    public void AddTags(IDictionary<string, string> tags)
    {
        foreach (var tag in tags)
        {
            Tags[tag.Key] = tag.Value;
        }
    }
}
