/*
 * Pushes a user's profile to OneSignal as tags and links the push user to the profile id through a
 * "UserId" alias.
 */
using OneSignalSDK.DotNet;
using OneSignalSDK.DotNet.Core;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class OneSignalTagsService : IOneSignalTagsSenderService
    {
        public void SendTags(UserInfos? userInfos)
        {
            // A null user sends nothing, not even the alias.
            if (userInfos == null) return;

            var id = userInfos.Id;
            var firstName = userInfos.FirstName ?? string.Empty;
            var lastName = userInfos.LastName ?? string.Empty;
            var birthday = userInfos.Birthday;
            var separator = " ";
            // The parts are joined with a space even when one is empty. First name "Ann" with no
            // last name gives "Ann ", and two empty names give " ", which the whitespace check
            // then drops.
            var realName = string.Join(separator, new[] { firstName, lastName });
            float credits = userInfos.Credits;

            var tags = new Dictionary<string, string>();
            AddTagIfNotEmpty(tags, "first_name", firstName);
            AddTagIfNotEmpty(tags, "last_name", lastName);
            AddTagIfNotEmpty(tags, "real_name", realName);
            // Credits are always tagged because their string is never blank, while birthdate is
            // tagged only when a birthday is set.
            AddTagIfNotEmpty(tags, "credits", credits.ToString());

            var birthdayStr = birthday.HasValue ? birthday.Value.ToString("yyyy-MM-dd") : null;
            AddTagIfNotEmpty(tags, "birthdate", birthdayStr);

            OneSignalSDK.DotNet.OneSignal.User.AddAlias("UserId", id.ToString("D"));

            OneSignalSDK.DotNet.OneSignal.User.AddTags(tags);
        }
        /// <summary>
        /// All keys passed in are distinct, so Add never meets a duplicate.
        /// </summary>
        private void AddTagIfNotEmpty(Dictionary<string, string> tags, string key, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                tags.Add(key, value);
            }
        }
    }
}
