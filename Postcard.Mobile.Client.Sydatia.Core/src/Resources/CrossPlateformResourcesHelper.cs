/*
 * Reads resources embedded in the assembly of Type, building each resource name from Type's
 * namespace, the given name and an extension.
 */
using System;
using System.IO;

namespace Postcard.Mobile.Client.Sydatia.Core.Resources;

public class CrossPlateformResourcesHelper
{
    public Type Type { get; set; }

    public CrossPlateformResourcesHelper()
    {
        Type ??= typeof(CrossPlateformResourcesHelper);
    }

    public string ReadAsString(string name, Extension extension = Extension.json)
    {
        using StreamReader reader = new StreamReader(ReadAsStream(name, extension));
        return reader.ReadToEnd();
    }

    public Stream ReadAsStream(string name, Extension extension = Extension.json)
    {
        // E.g. name "fonts" with the default extension and a Type in namespace A.B looks up
        // "A.B.fonts.json".
        var resourceName = $"{Type.Namespace}.{name}.{extension}";

        return Type.Assembly.GetManifestResourceStream(resourceName);
    }
}
