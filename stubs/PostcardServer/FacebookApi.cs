using System.Buffers.Binary;
using System.Security.Cryptography;
using System.Text;

namespace PostcardServer;

/// <summary>
/// Facebook albums: each folder under the Facebook:Folder setting is an album and each JPEG or PNG in it a
/// picture, with ids taken from their paths. Requests need the access_token (the Facebook:AccessToken setting
/// when it holds one).
/// </summary>
public static class FacebookApi
{
    private record Picture(string Id, string Path, DateTime CreatedTime);
    private record Album(string Id, string Name, List<Picture> Pictures);

    public static void MapFacebook(this WebApplication app)
    {
        var s = app.Services.GetRequiredService<ServerState>();
        var graph = app.MapGroup("/graph");
        graph.MapGet("/me/albums", (string access_token) => Authorized(s, access_token, () => Results.Ok(new
        {
            data = Albums(s).Select(a => new
            {
                id = a.Id, name = a.Name, privacy = "everyone", count = a.Pictures.Count,
                cover_photo = a.Pictures.Select(p => new { id = p.Id, created_time = p.CreatedTime }).FirstOrDefault()
            })
        })));
        graph.MapGet("/{albumId}/photos", (string albumId, string access_token, int? limit, string after) => Authorized(s, access_token, () =>
        {
            var album = Albums(s).FirstOrDefault(a => a.Id == albumId);
            if (album == null)
            {
                return UnknownObject();
            }
            var start = after == null ? 0 : int.Parse(Encoding.ASCII.GetString(Convert.FromBase64String(after))) + 1;
            var page = album.Pictures.Skip(start).Take(Math.Clamp(limit ?? 25, 1, 100)).ToList();
            string Cursor(int index) => Convert.ToBase64String(Encoding.ASCII.GetBytes(index.ToString()));
            return Results.Ok(new
            {
                data = page.Select(p => new { id = p.Id, name = System.IO.Path.GetFileNameWithoutExtension(p.Path), created_time = p.CreatedTime }),
                paging = page.Count == 0 ? null : new { cursors = new { before = Cursor(start), after = Cursor(start + page.Count - 1) } }
            });
        }));
        graph.MapGet("/{pictureId}", (HttpContext context, string pictureId, string access_token) => Authorized(s, access_token, () =>
        {
            var picture = Albums(s).SelectMany(a => a.Pictures).FirstOrDefault(p => p.Id == pictureId);
            if (picture == null)
            {
                return UnknownObject();
            }
            var (width, height) = Size(File.ReadAllBytes(picture.Path));
            var source = $"{context.Request.Scheme}://{context.Request.Host}/graph/{pictureId}/source";
            // No fields parameter is read, so the answer always gives the id and a single image at
            // the file's own size, whereas the Graph API answers with the fields asked for and
            // lists the image at several sizes.
            return Results.Ok(new { id = pictureId, images = new[] { new { height, width, source } } });
        }));
        // The picture file itself, where an image's source points.
        graph.MapGet("/{pictureId}/source", (string pictureId) =>
        {
            var picture = Albums(s).SelectMany(a => a.Pictures).FirstOrDefault(p => p.Id == pictureId);
            return picture == null ? Results.NotFound() : Results.File(picture.Path, picture.Path.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "image/jpeg");
        });
    }

    private static IResult Authorized(ServerState s, string accessToken, Func<IResult> action) =>
        s.KeyAccepted("Facebook:AccessToken", accessToken)
            ? action()
            : Results.BadRequest(new { error = new { message = "Invalid OAuth access token.", type = "OAuthException", code = 190 } });

    private static IResult UnknownObject() =>
        Results.BadRequest(new { error = new { message = "Unsupported get request.", type = "GraphMethodException", code = 100 } });

    private static List<Album> Albums(ServerState s)
    {
        var folder = s.Config["Facebook:Folder"];
        if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
        {
            return [];
        }
        string Id(string path) => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Path.GetRelativePath(folder, path)))).ToLowerInvariant()[..16];
        return Directory.GetDirectories(folder).Order().Select(dir => new Album(Id(dir), Path.GetFileName(dir),
            Directory.GetFiles(dir).Where(f => f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                .Order().Select(f => new Picture(Id(f), f, File.GetLastWriteTimeUtc(f))).ToList())).ToList();
    }

    /// <summary>Width and height from a PNG header or a JPEG start-of-frame segment.</summary>
    private static (int Width, int Height) Size(byte[] image)
    {
        if (image.Length >= 24 && image[0] == 0x89 && image[1] == (byte)'P')
        {
            return (BinaryPrimitives.ReadInt32BigEndian(image.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(image.AsSpan(20)));
        }
        for (var i = 2; i + 9 < image.Length; i += 2 + BinaryPrimitives.ReadUInt16BigEndian(image.AsSpan(i + 2)))
        {
            var marker = image[i + 1];
            if (marker is >= 0xC0 and <= 0xCF && marker is not (0xC4 or 0xC8 or 0xCC))
            {
                return (BinaryPrimitives.ReadUInt16BigEndian(image.AsSpan(i + 7)), BinaryPrimitives.ReadUInt16BigEndian(image.AsSpan(i + 5)));
            }
        }
        return (0, 0);
    }
}
