// Replacement server for the postcard app, on this machine only. It stands in for the servers the app's
// clients call, which cannot be had here: the Postcard API (api/..., its billing pages, the video blob
// store and the video site's pages, /{id}), the Ping user and consent API (/ping/gcm/v2), the address-validation API (/roa), Facebook albums
// (/graph) and the single sign-on OIDC provider (/sso). It keeps everything in memory and reads its lists
// from Data/. Start: dotnet run --project stubs/PostcardServer -- --urls http://127.0.0.1:5080
namespace PostcardServer;

public static class Server
{
    public static void Main(string[] args) => Start(null, args).WaitForShutdown();

    /// <summary>Builds and starts the server; a given url (e.g. http://127.0.0.1:0) replaces the configured one.</summary>
    public static WebApplication Start(string url, params string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        if (url != null)
        {
            builder.WebHost.UseUrls(url);
        }
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        builder.Services.AddSingleton<ServerState>();
        var app = builder.Build();
        app.MapPostcardApi();
        app.MapPing();
        app.MapAddressValidation();
        app.MapFacebook();
        app.MapSso();
        app.Start();
        return app;
    }
}
