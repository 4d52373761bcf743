// Stand-in for the Android platform on this machine: the contacts provider's URIs and columns the app names; the phone here has no contacts provider, so a query of them answers null as Android does for an unknown provider.
namespace Android.Provider;

public static class ContactsContract
{
    private const string Authority = "com.android.contacts";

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
}
