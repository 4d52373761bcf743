namespace Quaritro.Ping.SydaTia.Resources.Users.ApiModels
{
    /// <summary>
    /// Provides GCM application names as used in the Mobile Post Back-Office
    /// </summary>
    public static class SydaTiaGcmApplications
    {
        /// <summary>
        /// Mobile Postcard application
        /// </summary>
        public const string MobilePostcard = "Mobile Postcard";
    }
}
