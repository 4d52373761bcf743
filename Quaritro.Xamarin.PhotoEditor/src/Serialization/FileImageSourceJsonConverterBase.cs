/*
 * Writes an image source as the path of a file holding its image and reads it back from that
 * path. A subclass says which file an image source goes to and how a file becomes an image source
 * again; with RelativePaths, a path under BasePath is stored relative to it.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Newtonsoft.Json;

namespace Quaritro.Xamarin.PhotoEditor.Serialization;

public abstract class FileImageSourceJsonConverterBase : JsonConverter
{
    protected FileImageSourceJsonConverterBase(string basePath, FileImageSourceJsonConverterOptions? options = null)
    {
        BasePath = basePath;
        Options = options ?? new FileImageSourceJsonConverterOptions();
    }

    public string BasePath { get; }

    public FileImageSourceJsonConverterOptions Options { get; }

    /// <summary>
    /// The absolute path of the file that holds the image of <paramref name="imageSource"/>,
    /// written there first when needed.
    /// </summary>
    protected abstract string GetFilePathToWrite(IImageSource imageSource);

    protected abstract IImageSource GetImageSourceFromFilePath(string absoluteFilePath);

    public override bool CanConvert(Type objectType) => typeof(IImageSource).IsAssignableFrom(objectType);

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        var filePath = GetFilePathToWrite((IImageSource)value!);
        var basePath = Path.GetFullPath(BasePath);
        if (Options.RelativePaths && Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.Ordinal))
        {
            filePath = Path.GetRelativePath(basePath, filePath);
        }

        writer.WriteValue(filePath);
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        var filePath = (string)reader.Value!;
        return GetImageSourceFromFilePath(Path.IsPathRooted(filePath) ? filePath : Path.Combine(BasePath, filePath));
    }
}
