namespace Quaritro.Ping.SydaTia;

/// <summary>
/// Provides available environment targets
/// </summary>
public enum PingEnvironment
{
    /// <summary>
    /// Development environment (0)
    /// </summary>
    Development = 0,

    /// <summary>
    /// Staging environment (1)
    /// </summary>
    Staging = 1,

    /// <summary>
    /// Acceptance environment (2)
    /// </summary>
    Acceptance = 2,

    /// <summary>
    /// Production environment (3)
    /// </summary>
    Production = 3,
}
