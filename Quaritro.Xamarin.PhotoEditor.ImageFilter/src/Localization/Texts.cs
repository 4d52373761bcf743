/*
 * The display texts of the image filters (English).
 */
namespace Quaritro.Xamarin.PhotoEditor.Localization;

/// <summary>
/// Each property is a getter returning a fixed English literal; nothing here reads the current
/// culture, so changing the culture does not change these texts.
/// </summary>
public static class Texts
{
    public static string FilterMonochrome => "Monochrome";

    public static string FilterPastel => "Pastel";

    public static string FilterPolaroid => "Polaroid";

    public static string FilterSepia => "Sepia";

    public static string FilterSharpen => "Sharpen";

    public static string FilterVintage => "Vintage";

    public static string FilterWarm => "Warm";

    public static string Intensity => "Intensity";
}
