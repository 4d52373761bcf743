/*
 * Starts the replacement server in-process once for the "server" collection. It binds to port 0 so
 * the system picks a free port, then reads the actual URL back. Its Facebook folder is a temporary
 * folder holding one empty album and one album with a single copied image. Dispose stops the
 * server before deleting that folder.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using PostcardServer;
using Xunit;

namespace Postcard.Tests;

/// <summary>
/// Test classes marked [Collection("server")] share a single ServerFixture.
/// </summary>
[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}

/// <summary>The replacement server, in-process on a free loopback port, with a Facebook folder of two albums.</summary>
public sealed class ServerFixture : IDisposable
{
    public ServerFixture()
    {
        Folder = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(Folder, "Empty"));
        Directory.CreateDirectory(Path.Combine(Folder, "Holidays"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "Stickers", "heart.png"), Path.Combine(Folder, "Holidays", "beach.png"));
        App = Server.Start("http://127.0.0.1:0", $"--Facebook:Folder={Folder}", "--Facebook:AccessToken=fb", "--Ping:ApiKey=key", "--AddressValidation:ApiKey=key");
        Url = App.Urls.First();
    }

    public WebApplication App { get; }
    public string Url { get; }
    public string Folder { get; }
    public ServerState State => App.Services.GetRequiredService<ServerState>();

    public void Dispose()
    {
        App.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(Folder, true);
    }
}
