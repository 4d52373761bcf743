/*
 * Converts image transforms to JSON and back by serializing only each transform's Data object,
 * with type names embedded where needed. The constructor builds one JsonSerializer used in both
 * directions. It combines a binder that rewrites old assembly names, a photo editor binder with
 * image filters registered, and converters for rectangles, colors, points and image sources.
 * Deserialize rebuilds live transforms by calling GenerateTransform on each data item it reads.
 */
using Quaritro.Xamarin.PhotoEditor.Exceptions;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using Quaritro.Image.Transformations.Transformers;
using Newtonsoft.Json.Serialization;

namespace Postcard.Mobile.Client.Sydatia.Core.Serialization;

public class JsonTransformSerializer : ITransformSerializer
{
    private JsonSerializerSettings Settings { get; }
    private JsonSerializer Serializer { get; }

    public JsonTransformSerializer() : this(null)
    {
    }

    public JsonTransformSerializer(JsonConverter? imageSourceJsonConverter = null)
    {
        string jsonLocationDirectory =
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        // Images are written out as separate JPEG files at quality 100, each under a new
        // GUID-based name, with MyDocuments passed as the converter's base directory.
        FileImageSourceJsonConverterOptions fileImageSourceConverterOptions =
            new FileImageSourceJsonConverterOptions
            {
                RelativePaths = true,
                JpegQuality = 100,
                FileNameProvider = _ => $"SerializedImage_{Guid.NewGuid():D}.jpg"
            };

        PhotoEditorTransformsSerializationBinder transformsSerializationBinder = new();
        transformsSerializationBinder.AddImageFilters();

        CompositeSerializationBinder serializationBinder = new CompositeSerializationBinder
        {
            new AssemblyNameMigrationBinder(),
            transformsSerializationBinder
        };

        Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = serializationBinder,
            Converters =
            [
                new RectangleFJsonConverter(),
                new ColorConverter(),
                new PointFJsonConverter(),
                imageSourceJsonConverter ??
                new FileImageSourceJsonConverter(Path.Combine(jsonLocationDirectory), fileImageSourceConverterOptions)
            ]
        };

        // Both public methods use this serializer rather than Settings, so it is given the same
        // type handling, binder and converters.
        Serializer = new JsonSerializer
        {
            TypeNameHandling = Settings.TypeNameHandling,
            SerializationBinder = Settings.SerializationBinder
        };

        foreach (JsonConverter converter in Settings.Converters)
        {
            Serializer.Converters.Add(converter);
        }
    }

    public string Serialize(IEnumerable<IImageTransform> transforms)
    {
        var dataList = transforms.Select(t => t.Data).ToList();
        var result = new StringWriter();
        Serializer.Serialize(result, dataList);
        return result.ToString();
    }

    public List<IImageTransform> Deserialize(string json)
    {
        var reader = new StringReader(json);
        using var jsonReader = new JsonTextReader(reader);
        var dataList = Serializer.Deserialize<List<ITransformData<IImageTransform>>>(jsonReader);
        var transformsList = dataList.Select(d => d.GenerateTransform()).ToList();
        return transformsList;
    }
}
