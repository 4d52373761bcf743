/*
 * A data-contract user record holding email, password and its confirmation, last and first names,
 * and an optional birthday, each property backed by a private field. Three constructors cover an
 * empty instance, an instance with credentials only, and an instance with the full set of fields.
 */
using System;
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Core.Models
{
    /// <summary>
    /// Only members marked DataMember take part in DataContract serialization, and every property
    /// in this class is marked.
    /// </summary>
    [DataContract]
    public class User
    {
        private string _email;
        private string _password;
        private string _confirmPassword;
        private string _lastname;
        private string _firstname;
        private DateTime? _birthday;

        [DataMember]
        public string Email
        {
            get => _email;
            set => _email = value;
        }

        [DataMember]
        public string Password
        {
            get => _password;
            set => _password = value;
        }

        [DataMember]
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => _confirmPassword = value;
        }

        [DataMember]
        public string Lastname
        {
            get => _lastname;
            set => _lastname = value;
        }

        [DataMember]
        public string Firstname
        {
            get => _firstname;
            set => _firstname = value;
        }

        [DataMember]
        public DateTime? Birthday
        {
            get => _birthday;
            set => _birthday = value;
        }

        public User()
        {
        }

        /// <summary>
        /// Sets only the credentials, leaving ConfirmPassword, both names and Birthday null.
        /// </summary>
        public User(string email, string password)
        {
            Email = email;
            Password = password;
        }

        /// <summary>
        /// birthday defaults to null, so callers may omit it. The constructor assigns through the
        /// properties, which store the values as given.
        /// </summary>
        public User(string email, string password, string confirmPassword,
            string lastname, string firstname, DateTime? birthday = null)
        {
            Email = email;
            Password = password;
            ConfirmPassword = confirmPassword;
            Lastname = lastname;
            Firstname = firstname;
            Birthday = birthday;
        }
    }
}
