namespace Quaritro.Ping.SydaTia;

/// <summary>
/// Provides a list of available public API constants
/// </summary>
public static class PingConstants
{
    /// <summary>
    /// Provides a list of available base URLs by environment
    /// </summary>
    public static class BaseUrls
    {
        /// <summary>
        /// Development (0) base URL
        /// </summary>
        public const string Development = "https://mdy.api-dv.postal.example";

        /// <summary>
        /// Stating (1) base URL
        /// </summary>
        public const string Staging = "https://mdy.api-st.postal.example";

        /// <summary>
        /// Acceptance (2) base URL
        /// </summary>
        public const string Acceptance = "https://mdy.api-ac.postal.example";

        /// <summary>
        /// Production (3) base URL
        /// </summary>
        public const string Production = "https://mdy.api.postal.example";
    }
}
