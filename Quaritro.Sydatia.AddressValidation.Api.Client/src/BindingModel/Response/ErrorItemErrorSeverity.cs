/*
 * Known error severities as fixed instances. Compare an error's ErrorSeverity string with Value,
 * because instances have only reference equality.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ErrorItemErrorSeverity
    {
        public static readonly ErrorItemErrorSeverity Warning = new ErrorItemErrorSeverity("warning");

        public static readonly ErrorItemErrorSeverity Error = new ErrorItemErrorSeverity("error");

        private ErrorItemErrorSeverity(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
