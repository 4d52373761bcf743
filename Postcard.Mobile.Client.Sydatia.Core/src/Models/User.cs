/*
 * Carries an email, password, confirmation and profile fields, marked DataContract so only the
 * DataMember properties take part in data-contract serialization. Three constructors fill none,
 * the two credential fields, or all fields, and the properties only read and write their backing
 * fields without validation.
 */
using System;
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    [DataContract]
    public class User
    {

        private string _email;
        [DataMember]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// Password is a DataMember, so a data-contract serializer includes it whenever a User is
        /// serialized.
        /// </summary>
        private string _password;
        [DataMember]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// ConfirmPassword is stored beside Password, and nothing here checks that the two match.
        /// </summary>
        private string _confirmPassword;
        [DataMember]
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set { _confirmPassword = value; }
        }

        private string _lastname;
        [DataMember]
        public string Lastname
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        private string _firstname;
        [DataMember]
        public string Firstname
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        /// <summary>
        /// Nullable, so a missing birthday stays null instead of defaulting to DateTime.MinValue.
        /// </summary>
        private DateTime? _birthday;
        [DataMember]
        public DateTime? Birthday
        {
            get { return _birthday; }
            set { _birthday = value; }
        }

        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public User()
        {

        }

        /// <summary>
        /// Sets only Email and Password; ConfirmPassword, the names and Birthday stay null.
        /// </summary>
        public User(string email, string password)
        {
            this.Email = email;
            this.Password = password;
        }

        /// <summary>
        /// birthday defaults to null, so callers may omit it.
        /// </summary>
        public User(string email, string password, string confirmPassword, string lastname, string firstname, DateTime? birthday = null)
        {
            this.Email = email;
            this.Password = password;
            this.ConfirmPassword = confirmPassword;
            this.Lastname = lastname;
            this.Firstname = firstname;
            this.Birthday = birthday;
        }
    }
}
