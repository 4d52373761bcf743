using System.IO.Compression;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace PostcardServer;

public record Credentials(string UserName, string Password);
public record Register(string Email, string Password, string ConfirmPassword, string Firstname, string Lastname, DateTime? Birthday);
public record CreateVideo(string FileName, TimeSpan Duration, long SizeInByte);
public record FacebookShare(string OrderId, string PhoneId, string NewPhoneId, string Password, [property: JsonPropertyName("fb_token")] string FbToken, string Title, string Message);

/// <summary>The Postcard API (api/...), its billing pages, the blob store videos are put to and the video site's pages.</summary>
public static class PostcardApi
{
    private const string AuthCookie = ".aspxauth";
    private static readonly Regex LineField = new(@"^lines\[(\d+)\]\.(.+)$");

    public static void MapPostcardApi(this WebApplication app)
    {
        var s = app.Services.GetRequiredService<ServerState>();
        var api = app.MapGroup("/api").AddEndpointFilter(async (context, next) =>
        {
            // An app older than the required version of its platform (remote config) must update.
            var headers = context.HttpContext.Request.Headers;
            var required = s.RemoteConfig[headers["X-Platform"].ToString().ToLowerInvariant()]?["required_version"]?.GetValue<string>();
            if (Version.TryParse(headers["X-AppVersion"], out var version) && Version.TryParse(required, out var minimum) && version < minimum)
            {
                context.HttpContext.Response.Headers["X-Required-Version"] = required;
                return Results.StatusCode(StatusCodes.Status426UpgradeRequired);
            }
            return await next(context);
        });

        api.MapPost("/account/Login", async (HttpContext context) =>
        {
            var bearer = context.Request.Headers.Authorization.ToString();
            var credentials = !bearer.StartsWith("Bearer ") && context.Request.HasJsonContentType() ? await context.Request.ReadFromJsonAsync<Credentials>() : null;
            lock (s.Lock)
            {
                Account account;
                if (bearer.StartsWith("Bearer "))
                {
                    // A single sign-on access token: its user gets an account on first sign-in.
                    if (!s.AccessTokens.TryGetValue(bearer[7..], out var grant) || grant.Expires < DateTimeOffset.UtcNow)
                    {
                        return Results.Unauthorized();
                    }
                    account = s.AccountByEmail(grant.User.Email) ?? NewAccount(s, grant.User.Email, grant.User.GivenName, grant.User.FamilyName, Language(context));
                    account.Confirmed = grant.User.EmailVerified;
                }
                else
                {
                    account = s.AccountByEmail(credentials?.UserName);
                    if (account?.Password == null || account.Password != credentials.Password)
                    {
                        return Results.Unauthorized();
                    }
                }
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
                s.Sessions[token] = account.Id;
                context.Response.Cookies.Append(AuthCookie, token, new CookieOptions { Path = "/", HttpOnly = true, Expires = DateTimeOffset.UtcNow.AddDays(30) });
                return Results.Ok();
            }
        });
        api.MapPost("/account/Logout", (HttpContext context) => WithCaller(s, context, _ =>
        {
            s.Sessions.Remove(context.Request.Cookies[AuthCookie]);
            return Results.Ok();
        }));
        api.MapPost("/account/Register", (HttpContext context, int version, Register register) =>
        {
            var errors = new Dictionary<string, string[]>();
            if (!MailAddress.TryCreate(register.Email, out _))
            {
                errors["Email"] = ["A valid email is required."];
            }
            if (string.IsNullOrEmpty(register.Password) || register.Password != register.ConfirmPassword)
            {
                errors["Password"] = ["The password is required and must match its confirmation."];
            }
            if (errors.Count > 0)
            {
                return Results.ValidationProblem(errors);
            }
            lock (s.Lock)
            {
                if (s.AccountByEmail(register.Email) != null)
                {
                    return Results.Conflict();
                }
                var account = NewAccount(s, register.Email, register.Firstname, register.Lastname, Language(context));
                account.Password = register.Password;
                account.Birthday = register.Birthday;
                account.Version = version;
                return Results.Ok(register with { Password = null, ConfirmPassword = null });
            }
        });
        api.MapPost("/account/PasswordRecovery", (string email) =>
        {
            lock (s.Lock)
            {
                if (s.AccountByEmail(email) == null)
                {
                    return Results.NotFound();
                }
                s.PasswordRecoveries.Add(email);
                return Results.Ok();
            }
        });
        api.MapPost("/account/EmailChange", (HttpContext context, string email) => WithCaller(s, context, account =>
        {
            if (!MailAddress.TryCreate(email, out _))
            {
                return Results.ValidationProblem(new Dictionary<string, string[]> { ["email"] = ["A valid email is required."] });
            }
            if (s.AccountByEmail(email) is { } other && other != account)
            {
                return Results.Conflict();
            }
            account.Email = email;
            account.Confirmed = false;
            return Results.Ok();
        }));
        api.MapPost("/account/CreditsTransfer", (HttpContext context, string email) => WithCaller(s, context, account =>
        {
            var receiver = s.AccountByEmail(email);
            if (receiver == null)
            {
                return Results.NotFound();
            }
            if (receiver == account || account.NbCredits <= 0)
            {
                return Results.ValidationProblem(new Dictionary<string, string[]> { ["email"] = ["Not enough credits to transfer to this account."] });
            }
            receiver.NbCredits += account.NbCredits;
            account.NbCredits = 0;
            return Results.Ok();
        }));
        api.MapGet("/account/UserInfos", (HttpContext context) => WithCaller(s, context, account => Results.Ok(account)));
        api.MapPut("/account/UserInfos", (HttpContext context, int version, UserInfosUpdate update) => WithCaller(s, context, account =>
        {
            var code = update.ReturnAddress?.Country?.CodeISO;
            if (code != null && s.Countries.All(c => c.CodeISO != code) || update.Birthday > DateTime.UtcNow)
            {
                return Results.ValidationProblem(new Dictionary<string, string[]> { ["UserInfos"] = ["Unknown country or a birthday in the future."] });
            }
            (account.FirstName, account.LastName, account.Birthday) = (update.FirstName, update.LastName, update.Birthday);
            (account.PhoneNumber, account.OptIn, account.ReturnAddress, account.Version) = (update.PhoneNumber, update.OptIn, update.ReturnAddress, version);
            return Results.Ok(account);
        }));
        api.MapPost("/account/AcceptCgu", (HttpContext context) => WithCaller(s, context, account =>
        {
            account.CguAcceptance = DateTime.UtcNow;
            return Results.Ok();
        }));
        api.MapDelete("/account", (HttpContext context) => WithCaller(s, context, account =>
        {
            s.Accounts.Remove(account);
            foreach (var token in s.Sessions.Where(p => p.Value == account.Id).Select(p => p.Key).ToList())
            {
                s.Sessions.Remove(token);
            }
            return Results.Ok();
        }));

        api.MapPost("/Hit", (HttpContext context) =>
        {
            string phoneId = context.Request.Query["PhoneId"];
            if (string.IsNullOrEmpty(phoneId))
            {
                return Results.ValidationProblem(new Dictionary<string, string[]> { ["PhoneId"] = ["The phone id is required."] });
            }
            lock (s.Lock)
            {
                s.Hits[phoneId] = s.Hits.GetValueOrDefault(phoneId) + 1;
            }
            return Results.Ok();
        });

        api.MapPost("/card/Photo", async (HttpContext context) =>
        {
            using var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            var bytes = body.ToArray();
            return WithCaller(s, context, account =>
            {
                if (bytes.Length < 3 || bytes[0] != 0xFF || bytes[1] != 0xD8 || bytes[2] != 0xFF)
                {
                    return Results.ValidationProblem(new Dictionary<string, string[]> { ["photo"] = ["The photo must be a JPEG image."] });
                }
                var photo = new Photo(s.NextId(), account.Id, bytes);
                s.Photos[photo.Id] = photo;
                return Results.Ok(photo.Id);
            });
        });
        api.MapGet("/card/Photo/{id:int}", (HttpContext context, int id) => WithCaller(s, context, account =>
            s.Photos.TryGetValue(id, out var photo) && photo.AccountId == account.Id ? Results.File(photo.Bytes, "image/jpeg") : Results.NotFound()));
        api.MapPost("/card/Upload", async (HttpContext context) =>
        {
            IFormCollection form;
            try
            {
                form = await context.Request.ReadFormAsync();
            }
            catch (Exception e) when (e is InvalidDataException or IOException or InvalidOperationException)
            {
                return Results.BadRequest();
            }
            return WithCaller(s, context, account => Upload(s, context, account, form));
        });
        api.MapGet("/card/{orderId:int}", (HttpContext context, int orderId) => WithCaller(s, context, account =>
        {
            if (!s.Orders.TryGetValue(orderId, out var order) || order.AccountId != account.Id)
            {
                return Results.NotFound();
            }
            if (order.State != "paid")
            {
                return Results.Conflict();
            }
            var line = order.Lines[0];
            return Results.Ok(new
            {
                Message = line.GetValueOrDefault("Message"), Company = line.GetValueOrDefault("Company"),
                FirstName = line.GetValueOrDefault("FirstName"), LastName = line.GetValueOrDefault("LastName"),
                City = line.GetValueOrDefault("City"), ZipCode = line.GetValueOrDefault("ZipCode"),
                StreetAndNumber = line.GetValueOrDefault("StreetAndNumber"), State = line.GetValueOrDefault("State"),
                CountryCodeISO = line.GetValueOrDefault("CountryCodeISO"), CountryNameEN = line.GetValueOrDefault("CountryNameEN"),
                PhotoUrl = $"{BaseUrl(context)}/api/card/Photo/{line["PhotoId"]}",
                FontSettings = line.ContainsKey("MessageFont.Family")
                    ? new { Name = line["MessageFont.Family"], Color = line.GetValueOrDefault("MessageFont.Color"), Size = byte.Parse(line.GetValueOrDefault("MessageFont.Size") ?? "0") }
                    : null
            });
        }));

        api.MapPost("/video", (HttpContext context, CreateVideo video) => WithCaller(s, context, account =>
        {
            if (string.IsNullOrWhiteSpace(video.FileName) || video.SizeInByte <= 0 || video.SizeInByte > 100_000_000
                || video.Duration <= TimeSpan.Zero || video.Duration > TimeSpan.FromMinutes(1))
            {
                return Results.ValidationProblem(new Dictionary<string, string[]> { ["video"] = ["A file name, up to 100 MB and up to one minute are required."] });
            }
            var created = new Video
            {
                Id = s.NextId(), AccountId = account.Id, FileName = video.FileName, SizeInByte = video.SizeInByte,
                Signature = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)), AccessExpiryTime = DateTimeOffset.UtcNow.AddHours(1)
            };
            s.Videos[created.Id] = created;
            var sas = $"sv=2021-08-06&sr=b&sp=cw&se={Uri.EscapeDataString(created.AccessExpiryTime.ToString("yyyy-MM-ddTHH:mm:ssZ"))}&sig={created.Signature}";
            return Results.Ok(new { created.Id, ConnectionString = $"{BaseUrl(context)}/postcard/videos/{created.Id}?{sas}", created.AccessExpiryTime });
        }));
        // The blob store the video SAS address points at (account "postcard", container "videos").
        app.MapPut("/postcard/videos/{id:int}", async (HttpContext context, int id) =>
        {
            using var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            lock (s.Lock)
            {
                // The sig value is a random token stored with the video and compared as it stands,
                // and only the stored expiry is checked. Azure Blob Storage instead checks the
                // signature as an HMAC of the SAS fields under the account key, and enforces the
                // permissions (sp) and expiry (se) given in the query.
                if (!s.Videos.TryGetValue(id, out var video) || video.Signature != context.Request.Query["sig"] || video.AccessExpiryTime < DateTimeOffset.UtcNow)
                {
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                }
                if (context.Request.Headers["x-ms-blob-type"] != "BlockBlob")
                {
                    return Results.BadRequest();
                }
                video.Bytes = body.ToArray();
                context.Response.Headers.ETag = $"\"0x{video.Id:X8}{video.Bytes.Length:X8}\"";
                context.Response.Headers.LastModified = DateTimeOffset.UtcNow.ToString("R");
                context.Response.Headers["x-ms-request-server-encrypted"] = "false";
                return Results.StatusCode(StatusCodes.Status201Created);
            }
        });

        // The video site a card's QR code names (the phone reaches its host name here): the page of an uploaded video.
        app.MapGet("/{id:int}", (int id) =>
        {
            lock (s.Lock)
            {
                return s.Videos.TryGetValue(id, out var video) && video.Bytes != null
                    ? Page($"Video {id}", $"<p>{WebUtility.HtmlEncode(video.FileName)}, {video.Bytes.Length} bytes</p>")
                    : Results.NotFound();
            }
        });

        api.MapPost("/contacts/Sync", (HttpContext context, DateTimeOffset? lastUpdate, List<Contact> contacts) => WithCaller(s, context, account =>
        {
            if (contacts.Any(c => c.Id == Guid.Empty))
            {
                return Results.ValidationProblem(new Dictionary<string, string[]> { ["Id"] = ["Every contact needs an id."] });
            }
            foreach (var contact in contacts)
            {
                contact.LastUpdate = DateTimeOffset.UtcNow;
                account.Contacts[contact.Id] = contact;
            }
            var since = lastUpdate ?? DateTimeOffset.MinValue;
            return Results.Ok(account.Contacts.Values.Where(c => c.LastUpdate > since).OrderBy(c => c.LastUpdate).ToList());
        }));

        foreach (var kind in new[] { "Stickers", "Overlays" })
        {
            var folder = ServerState.DataPath(kind);
            string PackageName() =>
                $"{kind.ToLowerInvariant()}-{System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(folder, $"{kind.ToLowerInvariant()}.json")))!["Version"]}.zip";
            api.MapGet($"/{kind.ToLowerInvariant()}/Versions", () => Results.Ok(new { Versions = new Dictionary<string, object> { ["2"] = new { Filename = PackageName() } } }));
            api.MapGet($"/{kind.ToLowerInvariant()}/{{filename}}", (string filename) =>
            {
                if (filename != PackageName())
                {
                    return Results.NotFound();
                }
                using var zip = new MemoryStream();
                ZipFile.CreateFromDirectory(folder, zip);
                return Results.File(zip.ToArray(), "application/zip", filename);
            });
        }

        api.MapGet("/config", () => Results.Ok(s.RemoteConfig));

        api.MapPost("/share/Facebook", (FacebookShare share) =>
        {
            lock (s.Lock)
            {
                if (!int.TryParse(share.OrderId, out var orderId) || !s.Orders.TryGetValue(orderId, out var order))
                {
                    return Results.NotFound();
                }
                if (order.Password != share.Password)
                {
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                }
                if (order.State != "paid" || string.IsNullOrEmpty(share.FbToken))
                {
                    return order.State != "paid" ? Results.Conflict() : Results.ValidationProblem(new Dictionary<string, string[]> { ["fb_token"] = ["A Facebook token is required."] });
                }
                order.Shares.Add(share.Title ?? share.Message ?? string.Empty);
                return Results.Ok();
            }
        });

        MapBillingPages(app, s);
        MapInformationPages(app);
    }

    /// <summary>The plain pages the app's texts link to: the terms, the privacy policy, the FAQ, deleting an account and verifying an e-mail (whose link goes back to the app's sign-in).</summary>
    private static void MapInformationPages(WebApplication app)
    {
        foreach (var (path, title, text) in new[]
        {
            ("/terms", "Terms of use", "The terms of use of the postcard service."),
            ("/privacy", "Privacy policy", "How the postcard service processes your personal data."),
            ("/faq", "FAQ", "Answers to the questions about making and sending postcards."),
            ("/account/delete", "Delete my account", "Ask the helpdesk to delete your account and its data."),
        })
        {
            app.MapGet(path, () => Page(title, $"<p>{text}</p>"));
        }

        app.MapGet("/account/verify-email", () => Page("Verify your e-mail", "<p>Follow the link of the e-mail sent to you, then sign in again.</p>" + Link("be.sydatia.mobilepostcard://link/login", "Sign in")));
    }

    /// <summary>The web pages the app opens in its web view: paying an order and topping up credits.</summary>
    private static void MapBillingPages(WebApplication app, ServerState s)
    {
        app.MapGet("/{lang}/Card/Pay/{orderId:int}", (HttpContext context, string lang, int orderId) =>
        {
            lock (s.Lock)
            {
                if (!s.Orders.TryGetValue(orderId, out var order))
                {
                    return Results.NotFound();
                }
                var links = order.State == "paid"
                    ? Link(DetailUrl(s, lang, order), "Continue")
                    : "<p>Billing is a stand-in here: it never takes a payment.</p>"
                      + Link($"/{lang}/Billing/{orderId}?outcome=refused", "Pay") + " " + Link($"/{lang}/Billing/{orderId}?outcome=canceled", "Cancel");
                return Page($"Order {orderId}", $"<p>{order.Lines.Count} card(s), {order.Amount} EUR, {order.State}.</p>{links}");
            }
        });
        app.MapGet("/{lang}/Billing/{orderId:int}", (string lang, int orderId, string outcome) =>
        {
            lock (s.Lock)
            {
                if (!s.Orders.TryGetValue(orderId, out var order) || outcome is not ("refused" or "canceled"))
                {
                    return Results.NotFound();
                }
                if (order.State != "paid")
                {
                    order.State = outcome;
                }
                return Results.Redirect(DetailUrl(s, lang, order));
            }
        });
        app.MapGet("/{lang}/Card/Detail/{orderId:int}", (int orderId) =>
        {
            lock (s.Lock)
            {
                return s.Orders.TryGetValue(orderId, out var order) ? Page($"Order {orderId}", $"<p>{order.State}</p>") : Results.NotFound();
            }
        });
        app.MapGet("/{lang}/Card/TopUp", (HttpContext context, string lang) =>
        {
            lock (s.Lock)
            {
                var account = Caller(s, context);
                return account == null
                    ? Results.Unauthorized()
                    : Page("Credits", $"<p>{account.NbCredits} credit(s).</p><p>Billing is a stand-in here: it never takes a payment.</p>{Link($"/{lang}/MyAccount", "Back")}");
            }
        });
        app.MapGet("/{lang}/MyAccount", (HttpContext context) =>
        {
            lock (s.Lock)
            {
                var account = Caller(s, context);
                return account == null ? Results.Unauthorized() : Page("My account", $"<p>{WebUtility.HtmlEncode(account.Email)}: {account.NbCredits} credit(s).</p>");
            }
        });
    }

    private static IResult Upload(ServerState s, HttpContext context, Account account, IFormCollection form)
    {
        var lines = form.Keys.Select(k => LineField.Match(k)).Where(m => m.Success)
            .GroupBy(m => int.Parse(m.Groups[1].Value))
            .OrderBy(g => g.Key)
            .Select(g => g.ToDictionary(m => m.Groups[2].Value, m => form[m.Value].ToString()))
            .ToList();
        var errors = new Dictionary<string, string[]>();
        void Check(int index, string field, bool valid, string message)
        {
            if (!valid)
            {
                errors[$"lines[{index}].{field}"] = [message];
            }
        }
        Check(0, "FirstName", lines.Count > 0, "At least one card is required.");
        for (var i = 0; i < lines.Count; i++)
        {
            var line = lines[i];
            foreach (var field in new[] { "FirstName", "StreetAndNumber", "ZipCode", "City" })
            {
                Check(i, field, !string.IsNullOrWhiteSpace(line.GetValueOrDefault(field)), $"{field} is required.");
            }
            Check(i, "CountryCodeISO", s.Countries.Any(c => c.CodeISO == line.GetValueOrDefault("CountryCodeISO")), "Unknown country.");
            Check(i, "PhotoId", int.TryParse(line.GetValueOrDefault("PhotoId"), out var photoId) && s.Photos.TryGetValue(photoId, out var photo) && photo.AccountId == account.Id, "Unknown photo.");
            Check(i, "VideoId", !line.ContainsKey("VideoId") || int.TryParse(line["VideoId"], out var videoId) && s.Videos.TryGetValue(videoId, out var video) && video.Bytes != null, "Unknown or not uploaded video.");
            Check(i, "MessageFont.Family", !line.ContainsKey("MessageFont.Family") || s.Fonts.Contains(line["MessageFont.Family"]), "Unknown font.");
        }
        if (errors.Count > 0)
        {
            return Results.ValidationProblem(errors);
        }
        var homeCountry = s.Config["HomeCountry"];
        var price = (decimal)s.RemoteConfig["card_price"]!.GetValue<double>();
        var abroadPrice = (decimal)s.RemoteConfig["card_abroad_price"]!.GetValue<double>();
        var order = new Order
        {
            Id = s.NextId(), AccountId = account.Id, Lines = lines, PhoneId = context.Request.Query["PhoneId"], NewPhoneId = context.Request.Query["NewPhoneId"],
            Amount = lines.Sum(l => l["CountryCodeISO"] == homeCountry ? price : abroadPrice),
            Password = Convert.ToHexString(RandomNumberGenerator.GetBytes(8))
        };
        s.Orders[order.Id] = order;
        return Results.Ok($"{BaseUrl(context)}/{Language(context)}/Card/Pay/{order.Id}");
    }

    private static Account NewAccount(ServerState s, string email, string firstName, string lastName, string language)
    {
        var account = new Account { Id = s.NextId(), Email = email, FirstName = firstName, LastName = lastName, Language = language };
        s.Accounts.Add(account);
        return account;
    }

    private static Account Caller(ServerState s, HttpContext context)
    {
        var token = context.Request.Cookies[AuthCookie];
        return token != null && s.Sessions.TryGetValue(token, out var id) ? s.Accounts.FirstOrDefault(a => a.Id == id) : null;
    }

    /// <summary>Runs the action for the signed-in account under the lock; 401 without one.</summary>
    private static IResult WithCaller(ServerState s, HttpContext context, Func<Account, IResult> action)
    {
        lock (s.Lock)
        {
            var account = Caller(s, context);
            return account == null ? Results.Unauthorized() : action(account);
        }
    }

    private static string Language(HttpContext context)
    {
        var language = context.Request.Headers.AcceptLanguage.ToString();
        return language.Length >= 2 ? language[..2].ToLowerInvariant() : "en";
    }

    private static string BaseUrl(HttpContext context) => $"{context.Request.Scheme}://{context.Request.Host}";

    private static string DetailUrl(ServerState s, string lang, Order order)
    {
        var credits = s.Accounts.FirstOrDefault(a => a.Id == order.AccountId)?.NbCredits ?? 0;
        return $"/{lang}/Card/Detail/{order.Id}?state={order.State}&remainingcreditsdecimal={credits}&password={order.Password}&phoneid={Uri.EscapeDataString(order.PhoneId ?? "")}&newphoneid={Uri.EscapeDataString(order.NewPhoneId ?? "")}";
    }

    private static string Link(string href, string text) => $"<a href=\"{WebUtility.HtmlEncode(href)}\">{text}</a>";

    private static IResult Page(string title, string body) =>
        Results.Content($"<!DOCTYPE html><html><head><title>{title}</title></head><body><h1>{title}</h1>{body}</body></html>", "text/html");
}
