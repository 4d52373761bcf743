// Stand-in for the Android platform on this machine: the phone's contacts provider, holding the contacts of the JSON file the host gives it (a list of { "name", "firstName", "lastName", "company", "addresses": [{ "street", "pobox", "city", "region", "postcode", "country" }] }); a contact's URI and data rows answer with the columns Android's provider gives them.
using System.Text.Json;

namespace Android.Provider;

public static class ContactsContract
{
    private const string Authority = "com.android.contacts";

    private static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };

    private static readonly string[] DataColumns = { "_id", "contact_id", "mimetype", "data1", "data2", "data3", "data4", "data5", "data6", "data7", "data8", "data9", "data10" };

    // The file of the phone's contacts (the host sets it); none, no contacts.
    internal static string File { get; set; }

    // The phone's contacts, as the file lists them; ids from 1.
    internal static IReadOnlyList<Contact> All()
        => File == null || !System.IO.File.Exists(File) ? Array.Empty<Contact>() : JsonSerializer.Deserialize<List<Contact>>(System.IO.File.ReadAllText(File), Json) ?? new List<Contact>();

    // A contact's content URI (content://com.android.contacts/contacts/<id>).
    internal static Android.Net.Uri UriOf(int id) => Android.Net.Uri.Parse($"{Contacts.ContentUri}/{id}");

    // The rows of a contacts URI with their columns: a contact (_id, display_name) or the data table (a row per name, organisation and postal address); null for a URI the provider does not hold.
    internal static (string[] Columns, List<object[]> Rows)? Rows(Android.Net.Uri uri)
    {
        var text = uri?.ToString();
        var contacts = All();
        if (text == Data.ContentUri.ToString())
        {
            var rows = new List<object[]>();
            foreach (var (contact, id) in contacts.Select((c, i) => (c, i + 1)))
            {
                rows.Add(new object[] { rows.Count + 1, id, "vnd.android.cursor.item/name", contact.DisplayName, contact.FirstName, contact.LastName, null, null, null, null, null, null, null });
                if (!string.IsNullOrWhiteSpace(contact.Company))
                {
                    rows.Add(new object[] { rows.Count + 1, id, "vnd.android.cursor.item/organization", contact.Company, null, null, null, null, null, null, null, null, null });
                }

                foreach (var a in contact.Addresses ?? new List<Address>())
                {
                    rows.Add(new object[] { rows.Count + 1, id, "vnd.android.cursor.item/postal-address_v2", null, null, null, a.Street, a.Pobox, null, a.City, a.Region, a.Postcode, a.Country });
                }
            }

            return (DataColumns, rows);
        }

        if (text != null && text.StartsWith($"{Contacts.ContentUri}/", StringComparison.Ordinal) && int.TryParse(text[(Contacts.ContentUri.ToString().Length + 1)..], out var wanted))
        {
            return (new[] { Contacts.InterfaceConsts.Id, Contacts.InterfaceConsts.DisplayName }, contacts.Select((c, i) => new object[] { i + 1, c.DisplayName }).Where(r => (int)r[0] == wanted).ToList());
        }

        return null;
    }

    public static class Contacts
    {
        public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse($"content://{Authority}/contacts");

        public static class InterfaceConsts
        {
            public const string Id = "_id";
            public const string DisplayName = "display_name";
        }
    }

    public static class Data
    {
        public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse($"content://{Authority}/data");
    }

    // A contact of the file: its display name is its "name", or else its first and last names.
    internal sealed class Contact
    {
        public string Name { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Company { get; set; }

        public List<Address> Addresses { get; set; }

        public string DisplayName => !string.IsNullOrWhiteSpace(Name) ? Name : string.Join(' ', new[] { FirstName, LastName }.Where(n => !string.IsNullOrWhiteSpace(n)));
    }

    internal sealed class Address
    {
        public string Street { get; set; }

        public string Pobox { get; set; }

        public string City { get; set; }

        public string Region { get; set; }

        public string Postcode { get; set; }

        public string Country { get; set; }
    }
}
