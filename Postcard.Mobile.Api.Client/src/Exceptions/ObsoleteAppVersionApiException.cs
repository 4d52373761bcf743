namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class ObsoleteAppVersionApiException : RequestFailedException
    {
        public ObsoleteAppVersionApiException() : base("This version of the app is obsolete. Please update it.") { }

        public ObsoleteAppVersionApiException(string requiredVersion) : this() { RequiredVersion = requiredVersion; }

        /// <summary>The version the server requires, when its 426 answer names one.</summary>
        public string RequiredVersion { get; }
    }
}
