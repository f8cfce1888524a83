// Stand-in for the salon's web API (not available): the host, the HTTP Basic check and the route of
// every endpoint the app's DataService calls, under the path base /Brimelio.MobileApp.DataService.
// Run: dotnet run --project stubs/BackendServer -- --urls http://127.0.0.1:5080 [--seed FILE]
using System.Net;
using System.Text;
using System.Text.Json;
using BackendServer;

const string PathBase = "/Brimelio.MobileApp.DataService";
const string UserName = "webapi.samplesalons", Password = "<password>"; // the app's Static.UserName / Static.Password

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.Services.ConfigureHttpJsonOptions(o => Json.Configure(o.SerializerOptions));
var seedPath = Path.GetFullPath(builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
var store = new Store(seedPath);

var app = builder.Build();
app.UsePathBase(PathBase);
app.Use(async (c, next) =>
{
    if (!c.Request.PathBase.HasValue) { c.Response.StatusCode = 404; return; }
    if (!Authorized(c))
    {
        c.Response.StatusCode = 401;
        c.Response.Headers.WWWAuthenticate = $"Basic realm=\"{PathBase.TrimStart('/')}\"";
        await c.Response.WriteAsJsonAsync(new { Message = "Authorization has been denied for this request." });
        return;
    }
    try { await next(c); }
    catch (ApiError e)
    {
        c.Response.StatusCode = e.Status;
        await c.Response.WriteAsJsonAsync<object>(e.ModelStateKey == null ? new { Message = e.Message }
            : new { Message = "The request is invalid.", ModelState = new Dictionary<string, string[]> { [e.ModelStateKey] = [e.Message] } });
    }
});
app.UseRouting();

var user = app.MapGroup("/api/applicationuser");
user.MapGet("/GetApplicationUser", (HttpContext c) => Out(store.GetApplicationUser(Q(c, "uniqueCode"))));
user.MapGet("/GetApplicationUserPhoto", (HttpContext c) => Out(store.GetPhoto(G(c, "contactBaseKey"))));
user.MapPost("/SetApplicationUserPhoto", async (HttpContext c) =>
{
    var key = G(c, "contactBaseKey");
    IFormCollection form;
    try { form = await c.Request.ReadFormAsync(); }
    catch (Exception e) when (e is InvalidOperationException or InvalidDataException or IOException) { throw new ApiError(400, "A multipart form with the photo file is expected."); }
    var file = form.Files.GetFile("file") ?? form.Files.FirstOrDefault() ?? throw new ApiError(400, "No file was uploaded.");
    using var ms = new MemoryStream();
    await file.CopyToAsync(ms);
    store.SetPhoto(key, ms.ToArray());
    return Out(true);
});
user.MapGet("/GetWarrantyServiceList", (HttpContext c) => Out(store.GetWarranties(G(c, "contactBaseKey"))));
user.MapPost("/SetOneSignalUserId", async (HttpContext c) => { store.SetOneSignal(await Body<OneSignalBody>(c)); return Results.Ok(); });
user.MapGet("/GetUnreadMessageHistoryCount", (HttpContext c) => Out(store.UnreadCount(G(c, "contactBaseKey"))));
user.MapGet("/GetLastUnreadMessage", (HttpContext c) => Out(store.LastUnread(G(c, "contactBaseKey"))));
user.MapGet("/GetMessageHistory", (HttpContext c) =>
    Out(store.History(G(c, "contactBaseKey"), I(c, "startFrom", 0), I(c, "length", 0))));
user.MapPost("/MarkMessageAsRead", async (HttpContext c) => { store.MarkAllRead((await Body<ContactKeyBody>(c)).ContactKey); return Results.Ok(); });
user.MapPost("/AccountRegistration_V2", async (HttpContext c) => { store.Register(await Body<Contact>(c)); return Results.Ok(); });
user.MapGet("/GetSurveyList", (HttpContext c) => Out(store.UnreadSurveys(G(c, "contactBaseKey"))));
user.MapPost("/SetSurveyAsRead", (HttpContext c) =>
{
    store.SetSurveyRead(G(c, "contactBaseKey"), I(c, "surveyID", null));
    return Results.Ok();
});
user.MapPost("/SendCodeSMS_V2", (HttpContext c) => Results.Text(store.SendCode(Q(c, "mobilePhone")).ToString(), "text/plain"));
user.MapPost("/SetApplicationUserBirthDate", async (HttpContext c) => { store.SetBirthDate(await Body<BirthDateBody>(c)); return Results.Ok(); });
user.MapGet("/GetExternalToken", (HttpContext c) => Out(store.ExternalToken(Q(c, "mobilePhone"))));
user.MapGet("/RemoveAccount", (HttpContext c) => Out(store.RemoveAccount(Q(c, "fullName"), Q(c, "mobilePhone"))));

var settings = app.MapGroup("/api/applicationsettings");
settings.MapGet("/GetImage", (HttpContext c) => Out(store.AppImage(Q(c, "imageName"), true))); // imageSize is accepted, not used
settings.MapGet("/GetImageSize", (HttpContext c) => Out(store.AppImage(Q(c, "imageName"), false)));

var images = app.MapGroup("/api/beautyimagecreation");
images.MapGet("/GetImageCategories", () => Out(store.ImageCategories()));
images.MapGet("/GetImageObjectsFromCategory", (HttpContext c) => Out(store.ImagesOf(I(c, "mobileAppBeautyImageCategoryID", null))));
images.MapGet("/GetImageThumbnail", (HttpContext c) => Out(store.Image(I(c, "id", null), false))); // size is accepted, not used
images.MapGet("/GetFullImage", (HttpContext c) => Out(store.Image(I(c, "id", null), true)));

var services = app.MapGroup("/api/beautyservicecontroller");
services.MapGet("/GetCategories", () => Out(store.ServiceCategories()));
services.MapGet("/GetServices", (HttpContext c) =>
    Out(store.Services(I(c, "categoryId", null), Q(c, "lastModifiedOn") is { Length: > 0 } ? D(c, "lastModifiedOn") : DateTime.MinValue)));
services.MapGet("/GetServicesFiltered", (HttpContext c) => Out(store.ServicesNamed(Q(c, "nameFilter"))));

var contact = app.MapGroup("/api/beautycontactcontroller");
contact.MapGet("/GetContact", () => Out(store.CompanyContact()));
contact.MapGet("/GetContactLocations", () => Out(store.Locations()));

var tx = app.MapGroup("/api/transactioncontroller");
tx.MapGet("/GetBonusPointBalance", (HttpContext c) => Out(store.PointBalance(G(c, "contactBaseKey"), D(c, "beginDate"), D(c, "endDate"))));
tx.MapGet("/GetTransactionHistory", (HttpContext c) => Out(store.TransactionHistory(G(c, "contactBaseKey"), D(c, "beginDate"), D(c, "endDate"))));
tx.MapGet("/GetTransactionDetails", (HttpContext c) => Out(store.TransactionDetails(G(c, "contactBaseKey"), G(c, "billPaymentBaseKey"))));
tx.MapGet("/GetBonusPointBalanceSoldAtDate", (HttpContext c) => Out(store.PointsAt(G(c, "contactBaseKey"), D(c, "referenceDate"))));

var eval = app.MapGroup("/api/userevaluation");
eval.MapGet("/GetUserEvaluationType", () => Out(store.ReasonTypes()));
eval.MapGet("/GetUserEvaluationTransaction", (HttpContext c) => Out(store.UnratedVisits(G(c, "contactKey"))));
eval.MapPost("/UserEvaluationPost", async (HttpContext c) => { store.Evaluate(await Body<EvaluationPost>(c)); return Results.Ok(); });

app.Run();

static bool Authorized(HttpContext c)
{
    var header = c.Request.Headers.Authorization.ToString();
    if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
    try { return Encoding.UTF8.GetString(Convert.FromBase64String(header[6..].Trim())) == $"{UserName}:{Password}"; }
    catch (FormatException) { return false; }
}

// A null answer is written as the JSON literal null (the client then reads null).
static IResult Out(object value) => value == null ? Results.Text("null", "application/json") : Results.Json(value);

/// <summary>
/// The query read by hand: keys and values trimmed, keys case-insensitive. DataService's verbatim
/// strings put a newline and spaces before "&amp;beginDate", which end up in the previous value.
/// </summary>
static string Q(HttpContext c, string name)
{
    foreach (var part in (c.Request.QueryString.Value ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
    {
        var i = part.IndexOf('=');
        if (string.Equals(WebUtility.UrlDecode(i < 0 ? part : part[..i]).Trim(), name, StringComparison.OrdinalIgnoreCase))
            return i < 0 ? "" : WebUtility.UrlDecode(part[(i + 1)..]).Trim();
    }
    return null;
}

static ApiError Invalid(HttpContext c, string name) => new(400, $"The value '{Q(c, name)}' is not valid for {name}.");
static Guid G(HttpContext c, string name) => Guid.TryParse(Q(c, name), out var g) ? g : throw Invalid(c, name);
static int I(HttpContext c, string name, int? fallback) =>
    int.TryParse(Q(c, name), out var n) ? n : Q(c, name) is null or "" && fallback.HasValue ? fallback.Value : throw Invalid(c, name);
static DateTime D(HttpContext c, string name) =>
    DateTime.TryParse(Q(c, name), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var t) ? t : throw Invalid(c, name);

/// <summary>The JSON body, whatever its content type; a missing or malformed body is a 400.</summary>
static async Task<T> Body<T>(HttpContext c) where T : class
{
    using var reader = new StreamReader(c.Request.Body, Encoding.UTF8);
    try { return JsonSerializer.Deserialize<T>(await reader.ReadToEndAsync(), Json.Options) ?? throw new JsonException(); }
    catch (JsonException) { throw new ApiError(400, "The request is invalid."); }
}
