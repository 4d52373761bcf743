namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class ObsoleteAppVersionApiException : RequestFailedException
    {
        public ObsoleteAppVersionApiException() : base("This version of the app is obsolete. Please update it.") { }
    }
}
