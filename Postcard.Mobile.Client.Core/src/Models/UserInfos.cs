/*
 * Extends the base profile fields with an id, a version, a float credit balance, an email, a
 * language, a Confirmed flag and a GCU record. The GCU record stays null until set.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class UserInfos : UserInfosBase
    {
        public UserInfos()
        {
        }

        #region Public Properties

        public int Id { get; set; }

        public int Version { get; set; }

        public float Credits { get; set; }

        public string Email { get; set; }

        public string Language { get; set; }

        public bool Confirmed { get; set; }

        public GCU GCU { get; set; }

        #endregion
    }
}
