/*
 * Converts photo editor image transforms to and from JSON with a Newtonsoft serializer that the
 * constructor configures once. Serialize writes only each transform's Data object, adding type
 * names where needed. Deserialize reads those data objects back and asks each one to generate its
 * transform. Type names pass through a composite binder. Image sources are handled by the
 * converter passed to the constructor or, by default, by one that stores images as JPEG files
 * under the user's documents folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Postcard.Mobile.Client.Core.Serialization;

/// <summary>
/// Helper for serializing and deserializing image transforms.
/// </summary>
public class JsonTransformSerializer : ITransformSerializer
{

    /// <summary>
    /// Serialize and Deserialize use only Serializer, which receives Settings' type handling,
    /// binder and converters.
    /// </summary>
    private JsonSerializerSettings Settings { get; }
    private JsonSerializer Serializer { get; }

    public JsonTransformSerializer() : this(null)
    {
    }

    public JsonTransformSerializer(JsonConverter? imageSourceJsonConverter = null)
    {
        var documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        // With the default image converter options, paths are stored relative to the documents
        // folder, JPEG quality is 100, and each image gets a new file name of the form
        // SerializedImage_<guid>.jpg, so separate saves do not share a file.
        var fileSystemImageSourceJsonConverterOptions = new FileImageSourceJsonConverterOptions
        {
            RelativePaths = true,
            JpegQuality = 100,
            FileNameProvider = (imageSource) => $"SerializedImage_{Guid.NewGuid():D}.jpg"
        };

        // Image filter types are added to the transforms binder before it goes into the composite
        // binder.
        var transformsBinder = new PhotoEditorTransformsSerializationBinder();
        transformsBinder.AddImageFilters();

        var compositeBinder = new CompositeSerializationBinder();
        compositeBinder.Add(new AssemblyNameMigrationBinder(), transformsBinder);

        // TypeNameHandling.Auto writes a $type entry only when a value's runtime type differs from
        // its declared type. This is what lets the list of ITransformData interface values be read
        // back as concrete types.
        Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = compositeBinder,
            Converters = new List<JsonConverter>
            {
                new RectangleFJsonConverter(),
                new ColorConverter(),
                new PointFJsonConverter(),
                imageSourceJsonConverter ?? new FileImageSourceJsonConverter(Path.Combine(documents), fileSystemImageSourceJsonConverterOptions)
            }
        };

        Serializer = new JsonSerializer
        {
            TypeNameHandling = Settings.TypeNameHandling,
            SerializationBinder = Settings.SerializationBinder
        };

        // The converters are added in the same order, so the image source converter stays last.
        foreach (var converter in Settings.Converters)
        {
            Serializer.Converters.Add(converter);
        }
    }

    /// <summary>
    /// Serializes a sequence of <see cref="IImageTransform"/>.
    /// </summary>
    /// <param name="transforms">
    /// The image transforms.
    /// </param>
    /// <returns>
    /// A string.
    /// </returns>
    public string Serialize(IEnumerable<IImageTransform> transforms)
    {
        // Only each transform's Data is written, and an empty sequence produces an empty JSON
        // array.
        var data = transforms.Select(t => t.Data)
            .ToList();

        using var stringWriter = new StringWriter();
        Serializer.Serialize(stringWriter, data);
        return stringWriter.ToString();
    }

    /// <summary>
    /// Deserializes a sequence of <see cref="IImageTransform"/> from and returns a flattened list.
    /// </summary>
    /// <param name="json">
    /// The transform data serialized in json.
    /// </param>
    /// <returns>
    /// An IEnumerable containing the newly generated ImageTransform instances.
    /// </returns>
    public List<IImageTransform> Deserialize(string json)
    {
        using var stringReader = new StringReader(json);
        using var reader = new JsonTextReader(stringReader);
        // The list is read as ITransformData<IImageTransform> using the $type entries, and each
        // item builds a new transform through GenerateTransform, keeping the input order.
        return Serializer.Deserialize<List<ITransformData<IImageTransform>>>(reader)
            .Select(d => d.GenerateTransform())
            .ToList();
    }
}
