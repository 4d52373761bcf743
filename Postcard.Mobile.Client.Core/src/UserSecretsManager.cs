/*
 * Loads a JSON resource embedded in this assembly into a lazily created shared instance, then
 * answers colon-separated path lookups into that JSON as strings.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Reflection;

namespace Postcard.Mobile.Client.Core
{
    public class UserSecretsManager
    {
        private const string UserSecretsFileName = "secrets.json";

        static UserSecretsManager _instance;

        JObject _secrets;

        UserSecretsManager()
        {
            try
            {
                // The resource name is this class's namespace plus the file name. A missing
                // resource or invalid JSON is swallowed here, which leaves _secrets null.
                using (var stream = new StreamReader(typeof(UserSecretsManager).GetTypeInfo().Assembly.GetManifestResourceStream($"{GetType().Namespace}.{UserSecretsFileName}")))
                {
                    var json = stream.ReadToEnd();
                    _secrets = JObject.Parse(json);
                }
            }
            catch (Exception)
            {
            }
        }

        public static UserSecretsManager Settings => _instance ?? (_instance = new UserSecretsManager());

        public string this[string name]
        {
            get
            {
                try
                {
                    // A name such as "A:B" walks _secrets["A"]["B"]. A missing segment or a failed
                    // load gives null, while a null name or an indexer that throws gives an empty
                    // string.
                    var keys = name.Split(':');

                    var jToken = _secrets?[keys[0]];
                    for (var i = 1; i < keys.Length; i++)
                    {
                        jToken = jToken?[keys[i]];
                    }

                    return jToken?.ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
    }
}
