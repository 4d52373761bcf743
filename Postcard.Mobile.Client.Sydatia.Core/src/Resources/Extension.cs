/*
 * Members are lowercase, so ToString() gives the lowercase name, e.g. "zip" for Extension.zip.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Resources;

public enum Extension
{
    json,
    xml,
    sqlite,
    zip,
}
