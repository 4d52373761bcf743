/*
 * One validation error: the component it concerns, its code and its severity, all as strings.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ErrorItemBindingModel
    {
        public string ComponentRef { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorSeverity { get; set; }
    }
}
