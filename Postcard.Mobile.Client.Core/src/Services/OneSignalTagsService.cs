/*
 * Sends a user's profile data to OneSignal as tags and registers the user id as the "UserId"
 * alias.
 */
using OneSignalSDK.DotNet;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.Services;

public class OneSignalTagsService : IOneSignalTagsSenderService
{
    public void SendTags(UserInfos userInfos)
    {
        if (userInfos == null)
            return;

        int userId = userInfos.Id;
        string firstName = userInfos.FirstName ?? string.Empty;
        string lastName = userInfos.LastName ?? string.Empty;
        DateTime? birthday = userInfos.Birthday;
        // With one name empty this yields a trailing or leading space, as in "Ann "; with both
        // empty it is a single space and gets skipped as whitespace.
        string realName = string.Join(" ", firstName, lastName);
        float gemsCount = userInfos.Credits;

        Dictionary<string, string> tags = new Dictionary<string, string>();

        AddTagIfNotEmpty(tags, "first_name", firstName);

        AddTagIfNotEmpty(tags, "last_name", lastName);

        AddTagIfNotEmpty(tags, "real_name", realName);

        // Credits always give a non-empty string, so this tag is always sent, even when its value
        // is 0.
        AddTagIfNotEmpty(tags, "credits", gemsCount.ToString());

        // A null birthday gives a null string, so no birthdate tag is sent.
        string? birthdayString = birthday?.ToString("yyyy-MM-dd"); // ISO 8601 format

        AddTagIfNotEmpty(tags, "birthdate", birthdayString);

        OneSignal.User.AddAlias("UserId", userId.ToString("D"));

        OneSignal.User.AddTags(tags);
    }

    /// <summary>
    /// Skips null, empty and whitespace-only values; a key that is already present would make Add
    /// throw.
    /// </summary>
    private void AddTagIfNotEmpty(Dictionary<string, string> tags, string key, string? value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            tags.Add(key, value);
        }
    }
}
