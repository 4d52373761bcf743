/*
 * Contact menu choices numbered from 1: Manual is 1, Phonebook 2, Delete 3.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;

public enum ContactMenuItem
{
    Manual = 1,
    Phonebook,
    Delete
}
