/*
 * Raised when a bitmap fails to decode; it keeps the path and the requested width and height both
 * in its message and as properties.
 */
namespace Quaritro.Xamarin.PhotoEditor.Exceptions;

public class FailedDecodeBitmapException : PhotoEditorException
{
	public FailedDecodeBitmapException(string path, int width, int height) : base($"Can't decode bitmap, width={width} height={height} path={path}")
	{
		Path = path;
		Width = width;
		Height = height;
	}

	public string Path { get; set; }

	public int Width { get; set; }

	public int Height { get; set; }

}
