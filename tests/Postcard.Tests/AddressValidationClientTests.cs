/*
 * Calls the address validation client directly against the test server's /roa endpoint, sending
 * one structured address and reading the first result back. Client sets the x-api-key header,
 * whose value decides whether the server answers. Request and Validate wrap the deeply nested
 * request and response models, so each test passes only street, number, postal code and city.
 */
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Configuration;
using Xunit;

namespace Postcard.Tests;

/// <summary>
/// Uses the "server" collection's ServerFixture, so one server serves every class in that
/// collection.
/// </summary>
[Collection("server")]
public class AddressValidationClientTests(ServerFixture server)
{
    private HttpSydatiaAddressValidationClient Client(string key = "key")
    {
        var configuration = new HttpSydatiaAddressValidationClientConfiguration(server.Url + "/roa", true);
        configuration.HttpClient.DefaultRequestHeaders.Add("x-api-key", key);
        return new HttpSydatiaAddressValidationClient(configuration);
    }

    private static ValidateAddressesRequestBaseBindingModel Request(string street, string number, string postalCode, string city) => new()
    {
        ValidateAddressesRequest = new() { AddressToValidateList = new() { AddressToValidate = new() { PostalAddress = new()
        {
            DeliveryPointLocation = new() { StructuredDeliveryPointLocation = new() { StreetName = street, StreetNumber = number } },
            PostalCodeMunicipality = new() { StructuredPostalCodeMunicipality = new() { PostalCode = postalCode, MunicipalityName = city } }
        } } } }
    };

    private async Task<ValidatedAddressResultItemBindingModel> Validate(string street, string number, string postalCode, string city) =>
        (await Client().SydatiaAddressValidation.ValidateAsync(Request(street, number, postalCode, city))).ValidateAddressesResponse.ValidatedAddressResultList.ValidatedAddressResult[0];

    [Fact]
    public async Task AnAddressIsValidated()
    {
        var valid = await Validate("Rue Neuve", "1", "4000", "LIÈGE");
        var noNumber = await Validate("Rue Neuve", "", "1000", "Bruxelles");
        var unknown = await Validate("", "1", "1999", "Nowhere");

        // A recognized address has no errors and comes back with the municipality in the server's
        // spelling, "Liège" for "LIÈGE".
        Assert.Null(valid.Errors);
        Assert.Equal("Liège", valid.ValidatedAddressList.ValidatedAddress[0].PostalAddress.StructuredPostalCodeMunicipality.MunicipalityName);
        // A missing number is a single warning on the street number, not a refusal.
        var warning = Assert.Single(noNumber.Errors);
        Assert.Equal((ErrorItemComponentRef.StreetNumber.Value, ErrorItemErrorCode.MissingField.Value, ErrorItemErrorSeverity.Warning.Value), (warning.ComponentRef, warning.ErrorCode, warning.ErrorSeverity));
        // An unknown postal code and an empty street give two errors, in this order.
        Assert.Equal(new[] { "PostalCode:not_recognized", "StreetName:missing_field" }, unknown.Errors.Select(e => $"{e.ComponentRef}:{e.ErrorCode}"));
    }

    [Fact]
    public async Task ARefusedCallThrows()
    {
        // A key other than "key" is refused, and the client surfaces this as HttpRequestException.
        await Assert.ThrowsAsync<HttpRequestException>(() => Client("other").SydatiaAddressValidation.ValidateAsync(Request("x", "1", "1000", "Bruxelles")));
    }
}
