using Postcard.Mobile.Client.Core.Android.Exceptions;

namespace Android.Content;

///<summary>
/// Represents a set of operations that work on an Android <see cref="Intent"/>.
///</summary>
public static class Intents
{
    ///<summary>
    /// Gets the value of an <see cref="Intent"/> extra with the specified <paramref name="extraKey"/> name or throws an exception if the value is missing or empty.
    ///</summary>
    ///<param name="intent">An <see cref="Intent"/> object that you want to retrieve the value of an extra from.</param>
    ///<param name="extraKey">A name attached to the extra.</param>
    public static string GetNotNullOrEmptyStringExtra(this Intent intent, string extraKey)
    {
        var extra = intent.GetStringExtra(extraKey);
        if (string.IsNullOrEmpty(extra)) throw new IntentExtraValidationException(extraKey, $"The value of the key '{extraKey}' can not be null or empty.");

        return extra;
    }
}
