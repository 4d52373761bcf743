using System;
using System.Globalization;
using System.Reactive;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

/// <summary>
///     A contact whose birthday is coming, with a Send action that emits the contact.
/// </summary>
public class ContactBirthdayViewModel : BaseRxViewModel
{
    public ContactBirthdayViewModel()
    {
        Send = ReactiveCommand.Create(() => this);
    }

    public string Id { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public DateTime Birthday { get; set; }

    public string FullName => $"{FirstName} {LastName}";

    public string Initials => $"{(string.IsNullOrEmpty(FirstName) ? string.Empty : FirstName[0].ToString())}{(string.IsNullOrEmpty(LastName) ? string.Empty : LastName[0].ToString())}";

    // Year 1904 stands for a birthday saved without its year.
    public string BirthdayFormatted => Birthday.ToString(Birthday.Year == 1904 ? "dd MMMM" : "dd MMMM yyyy", CultureInfo.CurrentCulture);

    public ReactiveCommand<Unit, ContactBirthdayViewModel> Send { get; set; }
}
