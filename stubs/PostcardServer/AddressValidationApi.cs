using System.Globalization;
using System.Text.Json.Nodes;

namespace PostcardServer;

/// <summary>
/// The address-validation API. Its rules: the postal code must be in Data/cities.json, else not_recognized
/// (error) on PostalCode; the municipality must be one that code holds, else not_recognized (error) on
/// MunicipalityName, and with the accents the data gives it, else misspelled (warning); the street name is required, else missing_field (error) on StreetName; the street
/// number is expected, else missing_field (warning) on StreetNumber. A valid address has no errors; every
/// answer proposes the address with the municipality as the data spells it.
/// </summary>
public static class AddressValidationApi
{
    public static void MapAddressValidation(this WebApplication app)
    {
        var s = app.Services.GetRequiredService<ServerState>();
        app.MapPost("/roa/validateAddresses", (HttpContext context, JsonObject request) =>
        {
            if (!s.KeyAccepted("AddressValidation:ApiKey", context.Request.Headers["x-api-key"]))
            {
                return Results.Unauthorized();
            }
            var address = request["ValidateAddressesRequest"]?["AddressToValidateList"]?["AddressToValidate"]?["PostalAddress"];
            var delivery = address?["DeliveryPointLocation"]?["StructuredDeliveryPointLocation"];
            var municipality = address?["PostalCodeMunicipality"]?["StructuredPostalCodeMunicipality"];
            string Text(JsonNode node, string name) => node?[name]?.GetValue<string>()?.Trim() ?? "";
            var (street, number, box) = (Text(delivery, "StreetName"), Text(delivery, "StreetNumber"), Text(delivery, "BoxNumber"));
            var (postalCode, city) = (Text(municipality, "PostalCode"), Text(municipality, "MunicipalityName"));

            var errors = new List<object>();
            void Error(string componentRef, string code, string severity) => errors.Add(new { ComponentRef = componentRef, ErrorCode = code, ErrorSeverity = severity });
            var cities = s.Cities.Where(c => c.PostalCode == postalCode).ToList();
            var known = cities.FirstOrDefault(c => string.Compare(c.Name, city, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0);
            if (cities.Count == 0)
            {
                Error("PostalCode", "not_recognized", "error");
            }
            else if (known == null)
            {
                Error("MunicipalityName", "not_recognized", "error");
            }
            else if (string.Compare(known.Name, city, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
            {
                Error("MunicipalityName", "misspelled", "warning");
            }
            if (street.Length == 0)
            {
                Error("StreetName", "missing_field", "error");
            }
            if (number.Length == 0)
            {
                Error("StreetNumber", "missing_field", "warning");
            }
            var proposed = new
            {
                PostalAddress = new
                {
                    StructuredDeliveryPointLocation = new { StreetName = street, StreetNumber = number, BoxNumber = box },
                    StructuredPostalCodeMunicipality = new { PostalCode = postalCode, MunicipalityName = known?.Name ?? city }
                }
            };
            var result = new { Errors = errors.Count == 0 ? null : errors, ValidatedAddressList = new { ValidatedAddress = new[] { proposed } } };
            return Results.Ok(new { ValidateAddressesResponse = new { ValidatedAddressResultList = new { ValidatedAddressResult = new[] { result } } } });
        });
    }
}
