// Stand-in for the Android platform on this machine: the values a view's XML gives for the attributes of a styleable.
using System.Reflection;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res;

public partial class TypedArray : Java.Lang.Object
{
    private const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
    private const string AppNamespace = "http://schemas.android.com/apk/res-auto";

    private readonly Resources resources;
    private readonly string[] values;

    // The styleable is found by its array in the app's designer; its index constants ("Styleable_attr", "Styleable_android_attr") name the attributes.
    internal TypedArray(Resources resources, IAttributeSet set, int[] attrs)
    {
        this.resources = resources;
        values = new string[attrs.Length];
        var styleables = Type.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant+Styleable, _Microsoft.Android.Resource.Designer");
        var fields = styleables?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? Array.Empty<FieldInfo>();
        var styleable = fields.FirstOrDefault(f => f.FieldType == typeof(int[]) && ReferenceEquals(f.GetValue(null), attrs));
        if (styleable == null || set == null)
        {
            return;
        }

        foreach (var index in fields.Where(f => f.IsLiteral && f.Name.StartsWith(styleable.Name + "_")))
        {
            var attribute = index.Name[(styleable.Name.Length + 1)..];
            var value = attribute.StartsWith("android_")
                ? set.GetAttributeValue(AndroidNamespace, attribute["android_".Length..])
                : set.GetAttributeValue(AppNamespace, attribute);
            values[(int)index.GetRawConstantValue()!] = value == null ? null : resources.Resolve(value);
        }
    }

    public bool GetBoolean(int index, bool defValue) => values[index] is { } value ? bool.Parse(value) : defValue;

    public int GetInt(int index, int defValue) => values[index] is { } value ? int.Parse(value) : defValue;

    public int GetColor(int index, int defValue) => values[index] is { } value ? Resources.ParseColor(value) : defValue;

    public float GetDimension(int index, float defValue) => values[index] is { } value ? resources.ParseDimension(value) : defValue;

    public Drawable GetDrawable(int index) => values[index] is { } value ? resources.GetDrawable(value) : null;

    /// <summary>
    /// Does nothing in this stub, so the array stays readable; on Android it goes back to a shared
    /// pool and must not be used afterwards.
    /// </summary>
    public void Recycle()
    {
    }
}
