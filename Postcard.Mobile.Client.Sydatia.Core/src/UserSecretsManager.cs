/*
 * Loads a JSON secrets resource embedded in the assembly and looks up values by colon-separated
 * paths. The resource is read once, when the Settings singleton is first created on first access.
 * Failures while loading or looking up are swallowed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core;

public class UserSecretsManager
{
    const string UserSecretsFileName = "secrets.json";

    static UserSecretsManager? _instance;
    readonly JObject? _secrets;

    UserSecretsManager()
    {
        try
        {
            var assembly = typeof(UserSecretsManager).GetTypeInfo().Assembly;

            // The resource name is the class namespace plus ".secrets.json". If the resource is
            // missing or unreadable, the catch leaves _secrets null, and every lookup then yields
            // null.
            using (var stream = new StreamReader(assembly.GetManifestResourceStream(typeof(UserSecretsManager).Namespace + ".secrets.json")!))
            {
                var json = stream.ReadToEnd();
                _secrets = JObject.Parse(json);
            }
        }
        catch (Exception)
        {
        }
    }

    public static UserSecretsManager Settings => _instance ??= new UserSecretsManager();

    public string this[string name]
    {
        get
        {
            try
            {
                // For "Api:Key" this reads _secrets["Api"]["Key"]. A missing segment turns the
                // rest of the chain into null instead of throwing.
                string[] args = name.Split(':');
                var jToken =  _secrets?[args.First()];
                foreach (var part in args.Skip(1).ToList())
                {
                    jToken = jToken?[part];
                }

                return jToken?.ToString()!;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
