using System.Web;
using Newtonsoft.Json.Linq;

namespace Postcard.Mobile.Tools.AppLink
{
    /// <summary>
    /// A URL following the App Links navigation protocol: its query parameter al_applink_data
    /// holds JSON whose "extras" object carries the values the sender passed along.
    /// </summary>
    public class AppLinkUrl
    {
        private const string AppLinkDataParameter = "al_applink_data";

        public AppLinkUrl(string url)
        {
            var uri = new Uri(url);
            var appLinkData = HttpUtility.ParseQueryString(uri.Query)[AppLinkDataParameter];
            if (appLinkData != null && JObject.Parse(appLinkData)["extras"] is JObject extras)
            {
                foreach (var extra in extras.Properties())
                {
                    Extras[extra.Name] = extra.Value.Type == JTokenType.Null ? null : extra.Value.ToString();
                }
            }
        }

        public IDictionary<string, string> Extras { get; } = new Dictionary<string, string>();
    }
}
