/*
 * Holds all of the stub server's in-memory data, as the record and class shapes that its endpoints
 * read and write, plus the single ServerState that Program registers. The constructor reads the
 * country, city, font and SSO user lists and the remote config from JSON files in the Data folder
 * beside the binary; a missing or malformed file makes construction throw. The collections
 * themselves are not thread-safe and rely on callers taking Lock. NextId uses Interlocked, so it
 * needs no lock and hands out one shared sequence of ids across every kind of object.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace PostcardServer;

public record Country(string CodeISO, string Name);
public record City(string PostalCode, string Name);
public record SsoUser(string Sub, string Email, bool EmailVerified, string GivenName, string FamilyName);
public record Cgu(DateTime? LastAcceptance, bool ShouldAccept);
public record SsoGrant(SsoUser User, string ClientId, string RedirectUri, string Nonce, string Challenge, DateTimeOffset Expires);

public class ReturnAddress
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Company { get; set; }
    public string BuildingName { get; set; }
    public string Street { get; set; }
    public string Number { get; set; }
    public string Box { get; set; }
    public string ZipCode { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public Country Country { get; set; }
}

public class UserInfosUpdate
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime? Birthday { get; set; }
    public string PhoneNumber { get; set; }
    public bool OptIn { get; set; }
    public ReturnAddress ReturnAddress { get; set; }
}

public class Account : UserInfosUpdate
{
    public int Id { get; set; }
    public int Version { get; set; }
    public string Email { get; set; }
    public string Language { get; set; }
    public bool Confirmed { get; set; }
    public decimal NbCredits { get; set; }
    public Cgu GCU => new(CguAcceptance, CguAcceptance == null);
    [JsonIgnore] public string Password { get; set; }
    [JsonIgnore] public DateTime? CguAcceptance { get; set; }
    [JsonIgnore] public Dictionary<Guid, Contact> Contacts { get; } = new();
}

public class ContactCountry
{
    public string CodeISO { get; set; }
    public string NameEn { get; set; }
}

public class Contact
{
    public Guid Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Company { get; set; }
    public string Street { get; set; }
    public string Number { get; set; }
    public string Box { get; set; }
    public string PostalCode { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public ContactCountry Country { get; set; }
    public DateTime? Birthday { get; set; }
    public bool Deleted { get; set; }
    public DateTimeOffset LastUpdate { get; set; }
}

public record Photo(int Id, int AccountId, byte[] Bytes);

public class Video
{
    public int Id { get; set; }
    public int AccountId { get; set; }
    public string FileName { get; set; }
    public long SizeInByte { get; set; }
    public string Signature { get; set; }
    public DateTimeOffset AccessExpiryTime { get; set; }
    public byte[] Bytes { get; set; }
}

/// <summary>An uploaded set of cards awaiting payment; State is one of unpaid, paid, refused, canceled.</summary>
public class Order
{
    public int Id { get; set; }
    public int AccountId { get; set; }
    public List<Dictionary<string, string>> Lines { get; set; }
    public decimal Amount { get; set; }
    public string State { get; set; } = "unpaid";
    public string Password { get; set; }
    public string PhoneId { get; set; }
    public string NewPhoneId { get; set; }
    public List<string> Shares { get; } = new();
}

public class PingConsent
{
    public int ConsentLevel { get; set; }
    public bool UserSelection { get; set; }
    public string AppName { get; set; }
    public DateTime LastUpdatedOn { get; set; }
}

public class PingUser
{
    public string ContactId { get; set; }
    public string PingId { get; set; }
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Gender { get; set; }
    public string PreferredLanguage { get; set; }
    public string Dob { get; set; }
    public JsonNode Address { get; set; }
    public string Application { get; set; }
    public List<PingConsent> GlobalConsents { get; } = new();
}

/// <summary>Everything the server holds, in memory; one lock guards it all.</summary>
public class ServerState
{
    private int _nextId;

    public ServerState(IConfiguration config)
    {
        Config = config;
        Countries = Load<List<Country>>("countries.json");
        Cities = Load<List<City>>("cities.json");
        Fonts = Load<HashSet<string>>("fonts.json");
        SsoUsers = Load<List<SsoUser>>("sso-users.json");
        RemoteConfig = JsonNode.Parse(File.ReadAllText(DataPath("config.json")));
    }

    public object Lock { get; } = new();
    public IConfiguration Config { get; }
    public List<Country> Countries { get; }
    public List<City> Cities { get; }
    public HashSet<string> Fonts { get; }
    public List<SsoUser> SsoUsers { get; }
    public JsonNode RemoteConfig { get; }
    public List<Account> Accounts { get; } = new();
    public Dictionary<string, int> Sessions { get; } = new();
    public Dictionary<int, Photo> Photos { get; } = new();
    public Dictionary<int, Video> Videos { get; } = new();
    public Dictionary<int, Order> Orders { get; } = new();
    public Dictionary<string, int> Hits { get; } = new();
    public List<string> PasswordRecoveries { get; } = new();
    public List<PingUser> PingUsers { get; } = new();
    public Dictionary<string, SsoGrant> SsoCodes { get; } = new();
    public Dictionary<string, SsoGrant> AccessTokens { get; } = new();
    public Dictionary<string, SsoGrant> RefreshTokens { get; } = new();

    public int NextId() => Interlocked.Increment(ref _nextId);

    public static string DataPath(string name) => Path.Combine(AppContext.BaseDirectory, "Data", name);

    /// <summary>A key or token is accepted when given and, if the setting holds one, equal to it.</summary>
    public bool KeyAccepted(string setting, string given) =>
        !string.IsNullOrEmpty(given) && (string.IsNullOrEmpty(Config[setting]) || Config[setting] == given);

    public Account AccountByEmail(string email) => Accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));

    /// <summary>Billing never pays here: only code among the tests marks an order paid.</summary>
    public void MarkPaid(int orderId)
    {
        lock (Lock)
        {
            Orders[orderId].State = "paid";
        }
    }

    /// <summary>A paid credits top-up, which likewise only code among the tests makes.</summary>
    public void AddCredits(string email, decimal credits)
    {
        lock (Lock)
        {
            AccountByEmail(email).NbCredits += credits;
        }
    }

    private static T Load<T>(string name) => JsonSerializer.Deserialize<T>(File.ReadAllText(DataPath(name)));
}
