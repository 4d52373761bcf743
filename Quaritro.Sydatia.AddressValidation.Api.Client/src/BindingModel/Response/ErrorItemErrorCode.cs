/*
 * Known error codes as fixed instances. There is no equality beyond reference, so compare an
 * error's ErrorCode string with Value.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ErrorItemErrorCode
    {
        public static readonly ErrorItemErrorCode NotRecognized = new ErrorItemErrorCode("not_recognized");

        public static readonly ErrorItemErrorCode MissingField = new ErrorItemErrorCode("missing_field");

        /// <summary>
        /// Private, so the two static instances are the only ones.
        /// </summary>
        private ErrorItemErrorCode(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
