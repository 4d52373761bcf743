/*
 * Declares read-write storage for an identifier, a first and last name, an email and an
 * AuthenticationSession.
 */
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;

public interface IPingPreferences
{
    string Identifier { get; set; }
    string FirstName { get; set; }
    string LastName { get; set; }
    string Email { get; set; }
    AuthenticationSession AuthenticationSession { get; set; }
}
