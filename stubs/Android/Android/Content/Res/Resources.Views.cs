// Stand-in for the Android platform on this machine: the app's fonts (Resources/font: a font file, or a font family XML whose first font is taken), the framework ids looked up by name (and their names), and a theme's styled attributes.
using System.Xml.Linq;
using Android.Graphics;
using Android.Util;
using Path = System.IO.Path;

namespace Android.Content.Res;

public partial class Resources
{
    private const string AppNamespace = "http://schemas.android.com/apk/res-auto";

    public Typeface GetFont(int id)
    {
        if (!names.TryGetValue(id, out var entry) || entry.Type != "font")
        {
            throw new NotFoundException(id);
        }

        var folder = Path.Combine(Folder, "font");
        var file = Directory.Exists(folder) ? Directory.GetFiles(folder, entry.Name + ".*").FirstOrDefault() : null;
        if (file == null)
        {
            throw new NotFoundException(id);
        }

        if (Path.GetExtension(file) != ".xml")
        {
            return Typeface.FromFile(file);
        }

        var family = XDocument.Load(file).Root!;
        if ((string)family.Attribute(XName.Get("fontProviderQuery", Views.LayoutInflater.AndroidNamespace)) is { } query)
        {
            // A downloadable font: with no font provider on this host, the system's font of that family (or the default).
            return Typeface.Create(query, TypefaceStyle.Normal);
        }

        var font = family.Elements().FirstOrDefault(e => e.Name.LocalName == "font");
        var source = (string)font?.Attribute(XName.Get("font", Views.LayoutInflater.AndroidNamespace)) ?? (string)font?.Attribute(XName.Get("font", AppNamespace));
        return source == null ? throw new NotFoundException(id) : GetFont(IdOf("font", source[(source.IndexOf('/') + 1)..]));
    }

    // The framework's internal ids (com.android.internal.R.id) that the app asks for by name.
    private static int FrameworkIdentifier(string name, string defType) => (defType, name) switch
    {
        ("id", "year") => Widget.DatePicker.YearId,
        _ => 0,
    };

    // The "package:type/name" of the framework's internal ids the phone shows by name.
    private static string FrameworkName(int id) => id switch
    {
        Widget.DatePicker.MonthId => "android:id/month",
        Widget.DatePicker.DayId => "android:id/day",
        Widget.DatePicker.YearId => "android:id/year",
        _ => null,
    };

    public sealed class Theme : Java.Lang.Object
    {
        private readonly Resources resources;

        internal Theme(Resources resources)
        {
            this.resources = resources;
        }

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new(resources, set, attrs);
    }
}
