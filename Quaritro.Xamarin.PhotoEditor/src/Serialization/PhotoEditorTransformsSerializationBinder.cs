/*
 * Gives transform data types short, stable names in JSON: a mapped type is written by its name
 * alone, and a name without an assembly is read back to its type. Unmapped types and names are
 * left to other binders (null answers).
 */
using Newtonsoft.Json.Serialization;

namespace Quaritro.Xamarin.PhotoEditor.Serialization;

public class PhotoEditorTransformsSerializationBinder : ISerializationBinder
{
    private readonly Dictionary<Type, string> _names = new();
    private readonly Dictionary<string, Type> _types = new();

    public void Map(IDictionary<Type, string> names)
    {
        foreach (var (type, name) in names)
        {
            _names[type] = name;
            _types[name] = type;
        }
    }

    public Type? BindToType(string? assemblyName, string typeName)
    {
        return assemblyName == null && _types.TryGetValue(typeName, out var type) ? type : null;
    }

    public void BindToName(Type serializedType, out string? assemblyName, out string? typeName)
    {
        assemblyName = null;
        typeName = _names.GetValueOrDefault(serializedType);
    }
}
