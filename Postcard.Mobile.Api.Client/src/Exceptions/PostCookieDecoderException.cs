/*
 * Not-logged-in failure that carries the cookie that failed decoding; it overrides Message to
 * include the cookie's ToString text in place of the parent's fixed text.
 */
using Postcard.Mobile.Api.Client.Http.Interfaces;

namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class PostCookieDecoderException : NotLoggedInException
    {
        private PostCookie _cookie { get; set; }

        public PostCookieDecoderException(PostCookie cookie)
        {
            _cookie = cookie;
        }

        public override string Message => $"Unable to decode the cookie. Check the date format! Cookie: {_cookie.ToString()}";
    }
}
