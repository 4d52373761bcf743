// Stand-in for the Android platform on this machine: builds views from the app's layout XML (Resources/layout/<name>.xml next to the app), as aapt-compiled layouts are inflated on a phone.
using System.Collections.Concurrent;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Android.Views;

public class LayoutInflater : Java.Lang.Object
{
    internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

    private static readonly ConcurrentDictionary<string, Type> ViewTypes = new();

    private LayoutInflater(Context context)
    {
        Context = context;
    }

    public Context Context { get; }

    public static LayoutInflater From(Context context) => new(context);

    public static LayoutInflater FromContext(Context context) => new(context);

    public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

    // The layout's root view, attached to root when asked (then root is returned); with root given, the root view gets root's kind of layout parameters.
    public View Inflate(int resource, ViewGroup root, bool attachToRoot)
    {
        var resources = Resources.System;
        var element = XDocument.Load(Path.Combine(resources.Folder, "layout", resources.GetResourceEntryName(resource) + ".xml")).Root!;
        if (element.Name.LocalName == "merge")
        {
            AddChildren(element, root);
            return root;
        }

        var view = Create(element);
        if (root == null)
        {
            return view;
        }

        var layoutParameters = root.GenerateLayoutParams(new XmlAttributeSet(element));
        if (!attachToRoot)
        {
            view.LayoutParameters = layoutParameters;
            return view;
        }

        root.AddView(view, layoutParameters);
        return root;
    }

    private View Create(XElement element)
    {
        var attributes = new XmlAttributeSet(element);
        var type = ViewTypes.GetOrAdd(element.Name.LocalName, FindViewType);
        var view = (View)Activator.CreateInstance(type, Context, attributes)!;
        var resources = Resources.System;
        if (attributes.GetAttributeValue(AndroidNamespace, "id") is { } id)
        {
            view.Id = resources.IdOf("id", id[(id.IndexOf('/') + 1)..]);
        }

        if (attributes.GetAttributeValue(AndroidNamespace, "visibility") is { } visibility)
        {
            view.Visibility = Enum.Parse<ViewStates>(visibility, true);
        }

        if (attributes.GetAttributeValue(AndroidNamespace, "background") is { } background)
        {
            view.Background = resources.GetDrawable(background);
        }

        if (view is TextView textView && attributes.GetAttributeValue(AndroidNamespace, "text") is { } text)
        {
            textView.Text = resources.Resolve(text);
        }

        if (view is ViewGroup group)
        {
            AddChildren(element, group);
        }

        return view;
    }

    private void AddChildren(XElement element, ViewGroup parent)
    {
        foreach (var child in element.Elements())
        {
            parent.AddView(Create(child), parent.GenerateLayoutParams(new XmlAttributeSet(child)));
        }
    }

    // A framework view by its short name, any other by its Java name: the .NET namespace in lower case (Material's under com.google.android.material), then the class.
    private static Type FindViewType(string name)
    {
        var fullNames = name.Contains('.')
            ? new[] { name.StartsWith("com.google.android.material.") ? name["com.".Length..] : name }
            : new[] { "Android.Widget." + name, "Android.Views." + name };
        return AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(assembly => assembly.IsDynamic ? Array.Empty<Type>() : assembly.GetExportedTypes())
            .FirstOrDefault(type => fullNames.Any(fullName => string.Equals(type.FullName, fullName, StringComparison.OrdinalIgnoreCase)))
            ?? throw new InflateException($"Error inflating class {name}");
    }

    // The attributes of one element of a layout.
    private sealed class XmlAttributeSet : IAttributeSet
    {
        private readonly XElement element;

        public XmlAttributeSet(XElement element)
        {
            this.element = element;
        }

        public string GetAttributeValue(string namespaceUri, string name) => (string)element.Attribute(XName.Get(name, namespaceUri ?? string.Empty));
    }
}

public class InflateException : Java.Lang.Throwable
{
    public InflateException(string message) : base(message)
    {
    }
}
