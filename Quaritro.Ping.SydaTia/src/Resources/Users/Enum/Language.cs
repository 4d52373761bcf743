using System.Runtime.Serialization;

namespace Quaritro.Ping.SydaTia.Resources.Users.Enum
{
    /// <summary>
    /// Defines user preferred languages
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// English
        /// </summary>
        [EnumMember(Value = "EN")]
        English,

        /// <summary>
        /// French
        /// </summary>
        [EnumMember(Value = "FR")]
        French,

        /// <summary>
        /// Dutch
        /// </summary>
        [EnumMember(Value = "NL")]
        Dutch,

        /// <summary>
        /// German
        /// </summary>
        [EnumMember(Value = "DE")]
        German,
    }
}
