/*
 * Holds an optional user name and password pair.
 */
namespace Postcard.Mobile.Api.Client.Http.Interfaces;

public class Credentials
{
    public string? UserName { get; set; }
    public string? Password { get; set; }
}
