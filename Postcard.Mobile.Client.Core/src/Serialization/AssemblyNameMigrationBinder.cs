/*
 * Lets Json.NET deserialize type names that were recorded under two older assembly names, by
 * rewriting each to its current assembly name before the default binder resolves the type.
 */
using Newtonsoft.Json.Serialization;
using System;

namespace Postcard.Mobile.Client.Core.Serialization
{
    class AssemblyNameMigrationBinder : DefaultSerializationBinder
    {
        public override Type BindToType (string assemblyName,
                                         string typeName)
        {
            // Any other assembly name, null included, falls to the discard arm and passes through
            // unchanged.
            assemblyName = assemblyName switch
            {
                "Quaritro.Xamarin.PhotoEditor.Abstractions" => "Quaritro.PhotoEditor.Maui",
                "Quaritro.Xamarin.PhotoEditor.ImageFilter.Abstraction" => "Quaritro.PhotoEditor.ImageFilter.Maui",
                _ => assemblyName,
            };
            return base.BindToType (assemblyName, typeName);
        }
    }
}
