// Stand-in for the Android platform on this machine: the app's resource table, read from its designer ids and its Resources/values XML next to the app.
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Path = System.IO.Path;
using Android.Util;

namespace Android.Content.Res;

public partial class Resources : Java.Lang.Object
{
    // The designer's class names for aapt's resource types.
    private static readonly Dictionary<string, string> TypeNames = new()
    {
        ["Attribute"] = "attr", ["Boolean"] = "bool", ["Color"] = "color", ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Font"] = "font",
        ["Id"] = "id", ["Integer"] = "integer", ["Layout"] = "layout", ["Menu"] = "menu", ["String"] = "string", ["Style"] = "style",
    };

    private static Resources system;

    private readonly Dictionary<(string Type, string Name), int> ids = new();
    private readonly Dictionary<int, (string Type, string Name)> names = new();
    private readonly Dictionary<(string Type, string Name), string> values = new();

    private Resources(string folder)
    {
        Folder = folder;
        var designer = Type.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant, _Microsoft.Android.Resource.Designer");
        foreach (var nested in designer?.GetNestedTypes() ?? Array.Empty<Type>())
        {
            if (!TypeNames.TryGetValue(nested.Name, out var type))
            {
                continue;
            }

            foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
            {
                var id = (int)field.GetRawConstantValue()!;
                ids[(type, field.Name)] = id;
                names[id] = (type, field.Name);
            }
        }

        foreach (var file in Directory.Exists(Path.Combine(folder, "values")) ? Directory.GetFiles(Path.Combine(folder, "values"), "*.xml") : Array.Empty<string>())
        {
            foreach (var element in XDocument.Load(file).Root!.Elements())
            {
                var type = element.Name.LocalName == "item" ? (string)element.Attribute("type") : element.Name.LocalName;
                if (element.Attribute("name") is { } name && type is "string" or "color" or "integer" or "bool" or "dimen")
                {
                    values[(type, name.Value)] = element.Value.Trim();
                }
            }
        }
    }

    // The app's resources, once the host has said where the app's Resources folder is.
    public static Resources System => system ??= new Resources(Path.Combine(AppContext.BaseDirectory, "Resources"));

    // The app's Resources folder (layout, menu, values...).
    public string Folder { get; }

    public DisplayMetrics DisplayMetrics { get; } = new();

    // Resets the table for an app whose resources are in the given folder.
    public static void Load(string folder) => system = new Resources(folder);

    public int GetIdentifier(string name, string defType, string defPackage)
        => defPackage == "android" ? FrameworkIdentifier(name, defType) : name != null && ids.TryGetValue((defType, name), out var id) ? id : 0;

    // The "package:type/name" of an id, or null for an id neither the app nor the framework names.
    public string GetResourceName(int id) => names.TryGetValue(id, out var entry) ? $"{ActivityThread.Manifest.Package}:{entry.Type}/{entry.Name}" : FrameworkName(id);

    public string GetResourceEntryName(int id) => names.TryGetValue(id, out var entry) ? entry.Name : throw new NotFoundException(id);

    internal int IdOf(string type, string name) => ids.TryGetValue((type, name), out var id) ? id : 0;

    // A value written as "@type/name" or as itself.
    internal string Resolve(string value)
    {
        while (value != null && value.StartsWith('@') && value.Contains('/'))
        {
            var slash = value.IndexOf('/');
            var type = value[1..slash].TrimStart('+');
            var name = value[(slash + 1)..];
            if (!values.TryGetValue((type, name), out var resolved))
            {
                return value;
            }

            value = resolved;
        }

        return value;
    }

    private string Value(int id, string type)
        => names.TryGetValue(id, out var entry) && entry.Type == type && values.TryGetValue(entry, out var value) ? Resolve(value) : throw new NotFoundException(id);

    public string GetString(int id) => Value(id, "string");

    public int GetInteger(int id) => int.Parse(Value(id, "integer"), CultureInfo.InvariantCulture);

    public bool GetBoolean(int id) => bool.Parse(Value(id, "bool"));

    public float GetDimension(int id) => ParseDimension(Value(id, "dimen"));

    public int GetColor(int id) => ParseColor(Value(id, "color"));

    // The drawable a value stands for: "@drawable/name" or a colour.
    internal Android.Graphics.Drawables.Drawable GetDrawable(string value) => new(value.StartsWith('#') ? value : Resolve(value));

    // "12dp", "14sp" or "3px" in pixels of this screen.
    internal float ParseDimension(string text)
    {
        var unit = new string(text.SkipWhile(c => char.IsDigit(c) || c is '.' or '-').ToArray());
        var number = float.Parse(text[..^unit.Length], CultureInfo.InvariantCulture);
        return unit is "px" or "" ? number : number * DisplayMetrics.Density;
    }

    internal static int ParseColor(string text) => Color.ParseColor(text).ToArgb();

    public class NotFoundException : Java.Lang.Throwable
    {
        public NotFoundException(int id) : base($"Resource ID #0x{id:x}")
        {
        }
    }
}
