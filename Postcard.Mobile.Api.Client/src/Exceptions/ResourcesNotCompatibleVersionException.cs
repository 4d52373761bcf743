/*
 * Plain Exception whose only constructor sets a fixed message asking the user to update the app.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class ResourcesNotCompatibleVersionException : Exception
    {
        public ResourcesNotCompatibleVersionException() : base("You should update your app to use the latest resources") { }
    }
}
