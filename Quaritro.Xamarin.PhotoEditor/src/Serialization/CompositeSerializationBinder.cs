/*
 * Asks its binders in the order they were added: the first type found binds a name, and the first
 * name given binds a type. A binder that fails on a name it does not know is passed over.
 */
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Quaritro.Xamarin.PhotoEditor.Serialization;

public class CompositeSerializationBinder : ISerializationBinder, IEnumerable<ISerializationBinder>
{
    private readonly List<ISerializationBinder> _binders = new();

    public void Add(ISerializationBinder binder) => _binders.Add(binder);

    public Type? BindToType(string? assemblyName, string typeName)
    {
        foreach (var binder in _binders)
        {
            try
            {
                var type = binder.BindToType(assemblyName, typeName);
                if (type != null)
                {
                    return type;
                }
            }
            catch (JsonSerializationException)
            {
                // This binder cannot resolve the name; the next one may.
            }
        }

        throw new JsonSerializationException($"No binder resolves type '{typeName}' of assembly '{assemblyName}'.");
    }

    public void BindToName(Type serializedType, out string? assemblyName, out string? typeName)
    {
        assemblyName = null;
        typeName = null;
        foreach (var binder in _binders)
        {
            binder.BindToName(serializedType, out assemblyName, out typeName);
            if (typeName != null)
            {
                return;
            }
        }
    }

    public IEnumerator<ISerializationBinder> GetEnumerator() => _binders.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
