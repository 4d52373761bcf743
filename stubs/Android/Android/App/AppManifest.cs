// Stand-in for the Android platform on this machine: what the host reads of the app's AndroidManifest.xml.
using System.Reflection;
using System.Xml.Linq;

namespace Android.App;

public sealed class AppManifest
{
    private static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

    private AppManifest(XElement root, Assembly assembly)
    {
        Package = (string)root.Attribute("package");
        VersionName = (string)root.Attribute(Android + "versionName");
        VersionCode = (int?)root.Attribute(Android + "versionCode") ?? 0;
        var application = root.Element("application");
        ApplicationType = TypeOf((string)application?.Attribute(Android + "name"), assembly) ?? typeof(Application);
        Activities = application?.Elements("activity").Select(e => (Type: TypeOf((string)e.Attribute(Android + "name"), assembly), Element: e)).Where(a => a.Type != null)
            .ToDictionary(a => a.Type, a => new ActivityInfo((bool?)a.Element.Attribute(Android + "noHistory") == true, (string)a.Element.Attribute(Android + "launchMode") == "singleTop")) ?? new();
        Links = application?.Elements("activity")
            .SelectMany(e => e.Elements("intent-filter").Where(f => f.Elements("action").Any(a => (string)a.Attribute(Android + "name") == "android.intent.action.VIEW"))
                .SelectMany(f => f.Elements("data").Select(d => (Scheme: (string)d.Attribute(Android + "scheme"), Host: (string)d.Attribute(Android + "host"), Type: TypeOf((string)e.Attribute(Android + "name"), assembly)))))
            .Where(l => l.Type != null).ToList() ?? new();
        Receivers = application?.Elements("receiver").Select(e => TypeOf((string)e.Attribute(Android + "name"), assembly)).Where(t => t != null).ToHashSet() ?? new();
        Launcher = application?.Elements("activity")
            .Where(e => e.Descendants("category").Any(c => (string)c.Attribute(Android + "name") == "android.intent.category.LAUNCHER"))
            .Select(e => TypeOf((string)e.Attribute(Android + "name"), assembly)).FirstOrDefault();
    }

    public string Package { get; }

    public string VersionName { get; }

    public int VersionCode { get; }

    public Type ApplicationType { get; }

    // The activities the app declares, with how each starts.
    public IReadOnlyDictionary<Type, ActivityInfo> Activities { get; }

    // The broadcast receivers the app declares.
    public IReadOnlySet<Type> Receivers { get; }

    // The addresses the activities' VIEW intent filters take (a scheme, with or without a host).
    private List<(string Scheme, string Host, Type Type)> Links { get; }

    // The activity whose VIEW intent filter takes the address, or null.
    public Type ActivityFor(Android.Net.Uri data)
        => data == null ? null : Links.FirstOrDefault(l => string.Equals(l.Scheme, data.Scheme, StringComparison.OrdinalIgnoreCase) && (l.Host == null || string.Equals(l.Host, data.Host, StringComparison.OrdinalIgnoreCase))).Type;

    // The activity of the MAIN/LAUNCHER intent filter.
    public Type Launcher { get; }

    public sealed record ActivityInfo(bool NoHistory, bool SingleTop);

    public static AppManifest Read(string path, Assembly assembly) => new(XDocument.Load(path).Root!, assembly);

    // A class named in the manifest: its .NET namespace in lower case, then its name.
    private static Type TypeOf(string name, Assembly assembly)
        => name == null ? null : assembly.GetTypes().FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
}
