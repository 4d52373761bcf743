using System.Runtime.Serialization;

namespace Quaritro.Ping.SydaTia.Resources.Users.Enum
{
    /// <summary>
    /// Defines user gender
    /// </summary>
    public enum UserGender
    {
        /// <summary>
        /// Male
        /// </summary>
        [EnumMember(Value = "M")]
        Male,

        /// <summary>
        /// Female
        /// </summary>
        [EnumMember(Value = "F")]
        Female,
    }
}
