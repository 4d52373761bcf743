using System.Net;
using System.Net.Sockets;
using System.Text;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Configuration;
using Xunit;

namespace Postcard.Tests;

public class AddressValidationClientTests
{
    internal static (HttpListener Listener, string Url) Listen()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        return (listener, $"http://127.0.0.1:{port}/");
    }

    internal static async Task<(string Path, string Body)> ServeOnce(HttpListener listener, int status, string json)
    {
        var context = await listener.GetContextAsync();
        var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
        var bytes = Encoding.UTF8.GetBytes(json);
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json";
        await context.Response.OutputStream.WriteAsync(bytes);
        context.Response.Close();
        return (context.Request.Url.PathAndQuery, body);
    }

    private static ValidateAddressesRequestBaseBindingModel Request(string street) => new()
    {
        ValidateAddressesRequest = new() { AddressToValidateList = new() { AddressToValidate = new() { PostalAddress = new()
        {
            DeliveryPointLocation = new() { StructuredDeliveryPointLocation = new() { StreetName = street } },
            PostalCodeMunicipality = new() { StructuredPostalCodeMunicipality = new() { PostalCode = "1000" } }
        } } } }
    };

    [Fact]
    public async Task AnAddressIsValidated()
    {
        var (listener, url) = Listen();
        using var _ = listener;
        var client = new HttpSydatiaAddressValidationClient(new HttpSydatiaAddressValidationClientConfiguration(url + "roa", true));
        var served = ServeOnce(listener, 200, """
            {"ValidateAddressesResponse":{"ValidatedAddressResultList":{"ValidatedAddressResult":[{
             "Errors":[{"ComponentRef":"StreetNumber","ErrorCode":"missing_field","ErrorSeverity":"warning"}],
             "ValidatedAddressList":{"ValidatedAddress":[{"PostalAddress":{
              "StructuredDeliveryPointLocation":{"StreetName":"Rue Neuve","StreetNumber":"1"},
              "StructuredPostalCodeMunicipality":{"PostalCode":"1000","MunicipalityName":"Bruxelles"}}}]}}]}}}
            """);

        var response = await client.SydatiaAddressValidation.ValidateAsync(Request("Rue Neuve"));

        var (path, body) = await served;
        Assert.Equal("/roa/validateAddresses", path);
        Assert.Contains("\"StreetName\":\"Rue Neuve\"", body);
        var result = response.ValidateAddressesResponse.ValidatedAddressResultList.ValidatedAddressResult[0];
        Assert.Equal(ErrorItemErrorCode.MissingField.Value, result.Errors[0].ErrorCode);
        Assert.Equal(ErrorItemComponentRef.StreetNumber.Value, result.Errors[0].ComponentRef);
        Assert.Equal("Bruxelles", result.ValidatedAddressList.ValidatedAddress[0].PostalAddress.StructuredPostalCodeMunicipality.MunicipalityName);
    }

    [Fact]
    public async Task AFailedValidationCallThrows()
    {
        var (listener, url) = Listen();
        using var _ = listener;
        var client = new HttpSydatiaAddressValidationClient(new HttpSydatiaAddressValidationClientConfiguration(url + "roa", true));
        var served = ServeOnce(listener, 500, "{}");

        await Assert.ThrowsAsync<HttpRequestException>(() => client.SydatiaAddressValidation.ValidateAsync(Request("x")));
        await served;
    }
}
