/*
 * Supplies the title, subtitle, sign-in button text and description of the sign-in welcome screen,
 * each read from L on access.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.SignIn
{
    public class SignInWelcomeLocalizedModel
    {
        #region Properties
        public string Title => L.sign_in_welcome_title;

        public string Subtitle => L.sign_in_welcome_subtitle;

        public string SignIn => L.sign_in_welcome_signin;

        public string Description => L.sign_in_welcome_description;
        #endregion
    }
}
