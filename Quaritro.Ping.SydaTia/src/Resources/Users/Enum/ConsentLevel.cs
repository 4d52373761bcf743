using System.Text.Json.Serialization;

namespace Quaritro.Ping.SydaTia.Resources.Users.Enum;


/// <summary>
/// Defines consent levels
/// </summary>
public enum ConsentLevel
{
    /// <summary>
    /// Level 0
    /// </summary>
    Level0 = 0,

    /// <summary>
    /// Level 1
    /// </summary>
    Level1 = 1,

    /// <summary>
    /// Level 2
    /// </summary>
    Level2 = 2,

    /// <summary>
    /// Level 3
    /// </summary>
    Level3 = 3,

    /// <summary>
    /// Level 4
    /// </summary>
    Level4 = 4
}
