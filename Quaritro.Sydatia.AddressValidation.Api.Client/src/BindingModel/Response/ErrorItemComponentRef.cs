/*
 * A fixed set of component names that an error can refer to. Their Value strings match the field
 * names of the structured request types. With no Equals override, two instances compare equal only
 * when they are the same instance, so compare an error's ComponentRef string with Value.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ErrorItemComponentRef
    {
        public static readonly ErrorItemComponentRef StreetName = new ErrorItemComponentRef("StreetName");

        public static readonly ErrorItemComponentRef StreetNumber = new ErrorItemComponentRef("StreetNumber");

        public static readonly ErrorItemComponentRef BoxNumber = new ErrorItemComponentRef("BoxNumber");

        public static readonly ErrorItemComponentRef PostalCode = new ErrorItemComponentRef("PostalCode");

        public static readonly ErrorItemComponentRef MunicipalityName = new ErrorItemComponentRef("MunicipalityName");

        /// <summary>
        /// Private, so the five static instances are the only ones.
        /// </summary>
        private ErrorItemComponentRef(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
