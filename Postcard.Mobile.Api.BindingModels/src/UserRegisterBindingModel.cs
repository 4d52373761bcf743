/*
 * Registration request with email, password, password confirmation, first and last names, and an
 * optional birthday.
 */
using System;

namespace Postcard.Mobile.Api.BindingModels
{
    public class UserRegisterBindingModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// Masks both passwords as *** and omits Birthday, so logging this model never prints the
        /// password text.
        /// </summary>
        public override string ToString()
        {
            return $"[UserRegisterBindingModel: Email={Email}, Password=***, ConfirmPassword=***, Firstname={Firstname}, Lastname={Lastname}]";
        }
    }
}
