/*
 * Lets the user pick a contact from the device phonebook and turns it into a PhonebookContact.
 * InnerContactPhonebookPicker launches the system contact picker and yields the chosen contact
 * Uri. ContactPhonebookPicker listens to it and queries the ContentResolver for the contact id and
 * display name. It then reads the name, organization and postal address rows for that id from the
 * Data table before raising its own Picked event. PhonebookContact falls back to parsing the
 * display name when no structured name is stored, and PhonebookContactAddress can split a street
 * line into street, number and box.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.Provider;
using NameParsing;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public class PhonebookContact
    {
        private string? _firstname;
        private string? _lastname;

        public PhonebookContact()
        {
            Addresses = [];
        }

        public string? DisplayName { get; set; }

        /// <summary>
        /// Returns the stored first name when it is non-blank, otherwise the given name parsed from
        /// DisplayName, or null when both are blank. Setting null or whitespace therefore
        /// re-enables the fallback.
        /// </summary>
        public string? Firstname
        {
            get => !string.IsNullOrWhiteSpace(_firstname)
                ? _firstname
                : string.IsNullOrWhiteSpace(DisplayName)
                    ? null
                    : DisplayName.ParseName().GivenName;
            set => _firstname = value;
        }

        /// <summary>
        /// Same fallback as Firstname, but it takes the parsed surname.
        /// </summary>
        public string? Lastname
        {
            get => !string.IsNullOrWhiteSpace(_lastname)
                ? _lastname
                : string.IsNullOrWhiteSpace(DisplayName)
                    ? null
                    : DisplayName.ParseName().Surname;
            set => _lastname = value;
        }

        public string? Company { get; set; }

        public string? Type { get; set; }

        public List<PhonebookContactAddress> Addresses { get; set; }
    }

    public class PhonebookContactStreet
    {
        public string? Street { get; set; }

        public string? Box { get; set; }

        public string? Number { get; set; }
    }

    /// <summary>
    /// One postal address row from the phonebook, as filled in by
    /// ContactPhonebookPicker.PickerOnPicked.
    /// </summary>
    public class PhonebookContactAddress
    {
        private PhonebookContactStreet? _parserStreet;

        public string? Box { get; set; }

        public string? Street { get; set; }

        /// <summary>
        /// Parsed lazily and cached once a non-null value is produced. It is null when the address
        /// has no data or when Street is its only non-blank field.
        /// </summary>
        public PhonebookContactStreet? ParsedStreet =>
            _parserStreet is not null ? _parserStreet :
            !HasData() ? null :
            IsSingleLineAddress() ? null : _parserStreet = RegexStreet(Street);

        public string? City { get; set; }

        public string? Zipcode { get; set; }

        public string? Country { get; set; }

        public string? State { get; set; }

        /// <summary>
        /// Splits a street line with the pattern below. For "Main Street 12 Box 3", the lazy street
        /// group stops before the first digit run that lets the rest match, giving street "Main
        /// Street", number "12" and box "3". A null input yields an empty object, and a line with
        /// no digits does not match and yields null.
        /// </summary>
        private PhonebookContactStreet RegexStreet(string? street)
        {
            if (street is null)
            {
                return new PhonebookContactStreet();
            }

            const string pattern = @"^(?<street>.+?)[\s,]*(?<number>\d+)\s*(?:(?:b|Bte)|(?:b|Box)|(?:b|Bus))?\.?\s*(?<box>.*)$";
            var match = System.Text.RegularExpressions.Regex.Matches(street, pattern);

            // The pattern is anchored with ^ and $, so there is at most one match and it is
            // returned at once.
            foreach (System.Text.RegularExpressions.Match m in match)
            {
                return new PhonebookContactStreet
                {
                    Street = m.Groups["street"].Value,
                    Number = m.Groups["number"].Value,
                    Box = m.Groups["box"].Value
                };
            }

            return null;
        }

        /// <summary>
        /// True when any of the six address fields is non-blank. The picker uses it to drop empty
        /// postal rows.
        /// </summary>
        public bool HasData()
        {
            if (!string.IsNullOrWhiteSpace(Street))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(Box))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(City))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(Zipcode))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(Country))
            {
                return true;
            }

            return !string.IsNullOrWhiteSpace(State) || false;
        }

        /// <summary>
        /// True only when Street is the sole non-blank field.
        /// </summary>
        public bool IsSingleLineAddress()
        {
            if (!string.IsNullOrWhiteSpace(Box))
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(City))
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(Zipcode))
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(Country))
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(State))
            {
                return false;
            }

            return !string.IsNullOrWhiteSpace(Street);
        }
    }

    /// <summary>
    /// Exposes the Uri-based inner picker as an IPicker of PhonebookContact. It has no request code
    /// of its own and depends on the host forwarding activity results to OnActivityResult.
    /// </summary>
    public class ContactPhonebookPicker : IPicker<PhonebookContact>
    {
        private readonly InnerContactPhonebookPicker _picker;

        public ContactPhonebookPicker(IComponentWrapper componentWrapper)
        {
            ComponentWrapper = componentWrapper;
            _picker = new InnerContactPhonebookPicker(componentWrapper);
            _picker.Picked += PickerOnPicked;
            _picker.Canceled += PickerOnCanceled;
        }

        public IComponentWrapper ComponentWrapper { get; set; }

        public event EventHandler<PickerEventArgs<PhonebookContact>>? Picked;

        public event EventHandler? Canceled;

        /// <summary>
        /// The prefilled contact is not used, and the inner picker is started without one.
        /// </summary>
        public void Pick(PhonebookContact? prefilledData = null)
        {
            _picker.Pick();
        }

        private void PickerOnCanceled(object? sender, EventArgs eventArgs)
        {
            OnCanceled();
        }

        /// <summary>
        /// Builds the PhonebookContact with four queries in order. The contact row comes first
        /// because it gives the id that the three Data-table queries filter on.
        /// </summary>
        private void PickerOnPicked(object? sender, PickerEventArgs<Uri> pickerEventArgs)
        {
            var uri = pickerEventArgs.Data;
            var contentResolver = ComponentWrapper.Context.ContentResolver;

            var returnValue = new PhonebookContact();

            // Query contact ID
            string id;
            using (var cursor = contentResolver.Query(uri!, null, null, null, null))
            {
                // When the contact row is missing, the method returns without raising Picked or
                // Canceled.
                if (!cursor!.MoveToFirst())
                {
                    return;
                }

                id = cursor.GetString(cursor.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.Id));
                returnValue.DisplayName = cursor.GetString(
                        cursor.GetColumnIndexOrThrow(ContactsContract.Contacts.InterfaceConsts.DisplayName));
            }

            // query name
            string where = "contact_id = ? AND mimetype = ?";
            // Data rows are selected by contact id and MIME type. The structured-name row keeps
            // the given name in data2 and the family name in data3.
            string[] parameters = { id, "vnd.android.cursor.item/name" };
            using (var cursor = contentResolver.Query(ContactsContract.Data.ContentUri, null, where, parameters, null))
            {
                if (cursor!.MoveToFirst())
                {
                    // Null columns leave these fields null, so the getters fall back to parsing
                    // DisplayName.
                    returnValue.Firstname = cursor.GetString(cursor.GetColumnIndex("data2"));
                    returnValue.Lastname = cursor.GetString(cursor.GetColumnIndex("data3"));
                }
            }

            // Query company
            parameters = new[] { id, "vnd.android.cursor.item/organization" };
            // In the organization row, data1 holds the company name, and only the first such row
            // is read.
            using (var cursor = contentResolver.Query(ContactsContract.Data.ContentUri, null, where, parameters, null))
            {
                if (cursor!.MoveToFirst())
                {
                    returnValue.Company = cursor.GetString(cursor.GetColumnIndex("data1"));
                }
            }

            // address
            parameters = new[] { id, "vnd.android.cursor.item/postal-address_v2" };
            // Every postal address row is read, not just the first. The columns are data4 street,
            // data5 PO box, data7 city, data8 region, data9 postcode and data10 country.
            using (var cursor = contentResolver.Query(ContactsContract.Data.ContentUri, null, where, parameters, null))
            {
                while (cursor!.MoveToNext())
                {
                    var phoneAdress = new PhonebookContactAddress
                    {
                        Box = cursor.GetString(cursor.GetColumnIndex("data5")),
                        Street = cursor.GetString(cursor.GetColumnIndex("data4")),
                        City = cursor.GetString(cursor.GetColumnIndex("data7")),
                        Zipcode = cursor.GetString(cursor.GetColumnIndex("data9")),
                        Country = cursor.GetString(cursor.GetColumnIndex("data10")),
                        State = cursor.GetString(cursor.GetColumnIndex("data8")),
                    };

                    // Rows whose fields are all blank are left out, so Addresses may end up empty.
                    if (phoneAdress.HasData())
                    {
                        returnValue.Addresses.Add(phoneAdress);
                    }
                }
            }

            OnPicked(
                new PickerEventArgs<PhonebookContact>
                {
                    Data = returnValue
                });
        }

        public void AddPrefilledData(PhonebookContact prefilledData, Intent intent)
        {
        }

        /// <summary>
        /// Returns true only for the inner picker's request code 109, and the result then comes
        /// back through PickerOnPicked.
        /// </summary>
        public bool OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent? data)
        {
            return _picker.OnActivityResult(requestCode, resultCode, data);
        }

        public virtual void OnPicked(PickerEventArgs<PhonebookContact> e)
        {
            Picked?.Invoke(this, e);
        }

        public virtual void OnCanceled()
        {
            Canceled?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Launches the system contact chooser with ACTION_PICK on the contacts content Uri and reports
    /// the chosen contact's Uri. That Uri is null if the result intent carries none.
    /// </summary>
    public class InnerContactPhonebookPicker : BasePicker<Uri>
    {
        public InnerContactPhonebookPicker(IComponentWrapper componentWrapper)
            : base(componentWrapper)
        {
        }

        public override Intent ProvideIntent()
        {
            return new Intent(Intent.ActionPick, ContactsContract.Contacts.ContentUri);
        }

        public override int ProvideRequestCode()
        {
            return 109;
        }

        public override void OnCanceled(Intent? data)
        {
        }

        public override void OnOk(Intent? data)
        {
            OnPicked(
                new PickerEventArgs<Uri>
                {
                    Data = data?.Data
                });
        }
    }
}
