/*
 * Exception that carries the name of the intent extra that failed validation alongside its
 * message.
 */
using Java.Lang;

namespace Postcard.Mobile.Client.Core.Android.Exceptions;

public class IntentExtraValidationException : System.Exception
{
    public string ExtraKey { get; }

    /// <summary>
    /// Leaves ExtraKey null.
    /// </summary>
    public IntentExtraValidationException() { }
    public IntentExtraValidationException(string extraKey, string message) : base(message) => ExtraKey = extraKey;
}
