/*
 * Loads embedded resources from Type's assembly, naming each one by Type's namespace, the given
 * name and the extension; ReadAsString reads the whole stream as text.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;

namespace Postcard.Mobile.Client.Core.CrossPlateformResources
{
    public class CrossPlateformResourcesHelper
    {
        public Type Type { get; set; }

        public CrossPlateformResourcesHelper()
        {
            if (Type == null)
            {
                Type = typeof(CrossPlateformResourcesHelper);
            }
        }

        public string ReadAsString(string name, Extension extension = Extension.json)
        {
            using (var streamReader = new StreamReader(ReadAsStream(name, extension)))
            {
                return streamReader.ReadToEnd();
            }
        }

        public Stream ReadAsStream(string name, Extension extension = Extension.json)
        {
            // For example, name "cities" with Extension.json gives "<namespace of
            // Type>.cities.json"; the enum value's name becomes the suffix.
            var resource = $"{Type.Namespace}.{name}.{extension}";
            return Type.Assembly.GetManifestResourceStream(resource);
        }
    }
}
