// Stand-in for the salon's web API (not available): the in-memory data, seeded from seed.json, and
// the logic behind every endpoint. Changes stay in memory; the seed file is never written.
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BackendServer;

/// <summary>An error answer: with a ModelState key it is the Web API "request is invalid" shape.</summary>
public class ApiError(int status, string message, string modelStateKey = null) : Exception(message)
{
    public int Status { get; } = status;
    public string ModelStateKey { get; } = modelStateKey;
}

public static class Json
{
    /// <summary>PascalCase names as the DTOs spell them; reading is case-insensitive.</summary>
    public static void Configure(JsonSerializerOptions o)
    {
        o.PropertyNamingPolicy = null;
        o.DictionaryKeyPolicy = null;
        o.PropertyNameCaseInsensitive = true;
        o.IncludeFields = true;
        o.NumberHandling = JsonNumberHandling.AllowReadingFromString;
        o.ReadCommentHandling = JsonCommentHandling.Skip;
        o.AllowTrailingCommas = true;
        o.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
    }

    public static readonly JsonSerializerOptions Options = Make();
    static JsonSerializerOptions Make() { var o = new JsonSerializerOptions(); Configure(o); return o; }
}

// ---- What the seed holds (and the store keeps) ----
public class Contact
{
    public Guid PublicKey; public string FirstName, LastName, Email, MobilePhone; public DateTime? BirthDate;
    public string KeyCode, CategoryName, ContactCode, CustomerIntelligenceCategoryName, CustomerIntelligenceCategoryKey;
    public decimal LastTransactionChances, ContestChances; public Guid? UserKey; public string PersonalIdentificationCode;
    public short? Gender; public bool IsPartner;
    public byte[] Photo; public string OneSignalUserId, DeviceInfo; // kept on the contact, never in ContactDto
}
public class Warranty { public Guid ContactKey, Publickey; public string Name; public int DaysOfWarranty; }
public class Message
{
    public int Id; public Guid ContactKey; public string MessageTitle, MessageContent; public DateTime CreatedOn;
    public bool IsRead; public int OneSignalNotificationActionTypeID; public string ExternalLink, ImageUrl;
}
public class Survey { public int ID; public Guid ContactKey; public bool IsEmployeeSurvey, IsRead; }
public class Operator { public Guid UserKey; public string Name, WorkFunctionName; public byte[] Picture; }
public class Location { public int Id; public Guid PublicKey; public string Name, Telephone, Email, WorkingHours, Address; }
public class ReasonType { public int ID; public string Name; public short UserEvaluationRoleTypeId; }
public class Visit { public Guid ContactKey, UserKey; public int LocationId; public DateTime TransactionDate; public bool IsEvaluated; }
public class ServiceCategory { public int Id; public string Name; public int PositionIndex; }
public class Service { public int Id; public string Name; public decimal SalePriceWithVAT; public int MobileAppBeautyServiceCategoryID; public DateTime LastModifiedOn; }
public class ImageCategory { public int Id; public string Name; public int? ParentId; public int PositionIndex, Level; }
public class Image { public int Id; public string Name; public int MobileAppBeautyImageCategoryID; public string ImageExtension; public byte[] ImageValue, ImageThumbnail; }
public class AppImage { public int ID; public string ImageName, ImageExtension; public byte[] ImageValue; }
public class BillLine { public string ProductName; public decimal Quantity, OrderValue; }
public class Bill
{
    public Guid BillPaymentBaseKey, ContactKey; public string BillIndex; public DateTime ClosedOn; public int LocationId;
    public decimal BillDiscountAmountWithVAT; public List<BillLine> Lines = new();
}
public class PointEntry { public Guid PublicKey, ContactKey; public DateTime DocumentDate; public string DocumentNumber; public int PointsNumber; }
public class Company { public string NewsMessage, CompanyName, Telephone, Email; }

public class Seed
{
    public Company Company = new(); public decimal PointValue;
    public List<Contact> Contacts = new(); public List<Warranty> Warranties = new(); public List<Message> Messages = new();
    public List<Survey> Surveys = new(); public List<Operator> Operators = new(); public List<Location> Locations = new();
    public List<ReasonType> EvaluationReasonTypes = new(); public List<Visit> Visits = new();
    public List<ServiceCategory> ServiceCategories = new(); public List<Service> Services = new();
    public List<ImageCategory> ImageCategories = new(); public List<Image> Images = new(); public List<AppImage> ApplicationImages = new();
    public List<Bill> Bills = new(); public List<PointEntry> BonusPoints = new();
}

// ---- Bodies the app posts ----
public class ContactKeyBody { public Guid ContactKey; }
public class OneSignalBody { public Guid ContactKey; public string OneSignalUserId, DeviceInfo; }
public class BirthDateBody { public Guid ContactKey; public string BirthDate; }
public class SkillPost { public int UserEvaluationExtensionID; public short Stars; public int UserEvaluationTypeID; }
public class ExtensionPost { public int UserEvaluationBaseID; public Guid UserBaseKey; public DateTime TransactionDate; public Guid LocationBaseKey; public List<SkillPost> UserEvaluationSkillPostDtos = new(); }
public class EvaluationPost { public Guid ContactBaseKey; public string Message; public List<ExtensionPost> UserEvaluationExtensionPostDtos = new(); }

public class Store
{
    /// <summary>The app's Static.SysAdminKey: the operator key of a salon (Administration) card.</summary>
    public static readonly Guid SalonKey = Guid.Parse("E39CBF4F-B1FA-E211-93F3-00155D1FA44E");
    const string CodeChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

    readonly object gate = new();
    readonly Seed d;
    readonly Dictionary<string, string> tokens = new();
    public readonly List<(string FullName, string MobilePhone, DateTime On)> RemovalRequests = new();
    public readonly List<EvaluationPost> Evaluations = new();

    public Store(string seedPath)
    {
        d = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), Json.Options);
        Console.WriteLine($"Seed {seedPath}: {d.Contacts.Count} contacts, {d.Messages.Count} messages, {d.Bills.Count} bills");
    }

    T L<T>(Func<T> f) { lock (gate) return f(); }
    void L(Action f) { lock (gate) f(); }

    static string Digits(string s) => new((s ?? "").Where(char.IsDigit).ToArray());
    static ApiError NotFound(string what) => new(404, $"{what} not found.");
    Contact ByKey(Guid key) => d.Contacts.FirstOrDefault(c => c.PublicKey == key);
    Contact Must(Guid key) => ByKey(key) ?? throw NotFound($"Contact {key}");
    Contact ByPhone(string phone)
    {
        var digits = Digits(phone);
        return digits.Length == 0 ? null : d.Contacts.FirstOrDefault(c => Digits(c.MobilePhone) == digits);
    }
    int PointsOf(Guid key) => d.BonusPoints.Where(p => p.ContactKey == key).Sum(p => p.PointsNumber);
    static void Sms(Contact c) => Console.WriteLine($"SMS to {c.MobilePhone}: Codul tau de activare este {c.KeyCode}");

    object ContactDto(Contact c)
    {
        var points = PointsOf(c.PublicKey);
        return new
        {
            c.PublicKey, c.FirstName, c.LastName, c.Email, c.MobilePhone, c.BirthDate, Points = points, c.KeyCode,
            c.CategoryName, c.ContactCode, c.CustomerIntelligenceCategoryName, c.CustomerIntelligenceCategoryKey,
            PointsValue = Math.Round(points * d.PointValue, 2), c.LastTransactionChances, c.ContestChances, c.UserKey,
            c.PersonalIdentificationCode, c.Gender, c.IsPartner
        };
    }

    static object MessageDto(Message m) => new
    {
        m.Id, m.MessageTitle, MessageContent = m.MessageContent ?? "", m.CreatedOn, m.IsRead,
        m.OneSignalNotificationActionTypeID, m.ExternalLink, m.ImageUrl
    };

    IEnumerable<Message> MessagesOf(Guid key) =>
        d.Messages.Where(m => m.ContactKey == key).OrderByDescending(m => m.CreatedOn).ThenByDescending(m => m.Id);

    // ---- applicationuser ----
    public object GetApplicationUser(string uniqueCode) => L(() =>
    {
        var code = (uniqueCode ?? "").Trim();
        var c = d.Contacts.FirstOrDefault(x => string.Equals(x.KeyCode, code, StringComparison.OrdinalIgnoreCase));
        return c == null || code.Length == 0 ? null : ContactDto(c);
    });

    public byte[] GetPhoto(Guid key) => L(() => ByKey(key)?.Photo);

    public void SetPhoto(Guid key, byte[] bytes) => L(() =>
    {
        var c = Must(key);
        if (bytes == null || bytes.Length == 0) throw new ApiError(400, "The uploaded file is empty.");
        c.Photo = bytes;
        Console.WriteLine($"Photo of {c.KeyCode}: {bytes.Length} bytes");
    });

    public object[] GetWarranties(Guid key) => L(() => d.Warranties.Where(w => w.ContactKey == key)
        .Select(w => (object)new { w.Publickey, w.Name, w.DaysOfWarranty }).ToArray());

    public void SetOneSignal(OneSignalBody b) => L(() =>
    {
        var c = Must(b.ContactKey);
        (c.OneSignalUserId, c.DeviceInfo) = (b.OneSignalUserId, b.DeviceInfo);
        Console.WriteLine($"OneSignal of {c.KeyCode}: {b.OneSignalUserId} ({b.DeviceInfo})");
    });

    public int UnreadCount(Guid key) => L(() => d.Messages.Count(m => m.ContactKey == key && !m.IsRead));

    public object LastUnread(Guid key) => L(() =>
    {
        var m = MessagesOf(key).FirstOrDefault(x => !x.IsRead);
        return m == null ? null : MessageDto(m);
    });

    /// <summary>Newest first; length 0 (or less) means all from startFrom on.</summary>
    public object[] History(Guid key, int startFrom, int length) => L(() =>
    {
        var page = MessagesOf(key).Skip(Math.Max(0, startFrom));
        if (length > 0) page = page.Take(length);
        return page.Select(MessageDto).ToArray();
    });

    public void MarkAllRead(Guid key) => L(() =>
    {
        Must(key);
        foreach (var m in d.Messages.Where(m => m.ContactKey == key)) m.IsRead = true;
    });

    /// <summary>
    /// Checks in this order: required fields (ModelState key "0"), a phone already on a contact
    /// ("1", AlreadyFound; the existing code is sent again by SMS, as the app then asks for it),
    /// an e-mail already used ("3", DuplicateEmail). Otherwise creates the contact and sends its code.
    /// </summary>
    public void Register(Contact b) => L(() =>
    {
        if (b == null || new[] { b.FirstName, b.LastName, b.Email, b.MobilePhone }.Any(string.IsNullOrWhiteSpace))
            throw new ApiError(400, "Completeaza numele, prenumele, adresa de e-mail si telefonul.", "0");
        if (Digits(b.MobilePhone).Length != 10)
            throw new ApiError(400, "Numar de telefon invalid.", "0");
        var existing = ByPhone(b.MobilePhone);
        if (existing != null)
        {
            Sms(existing);
            throw new ApiError(400, "Exista deja un cont cu acest numar de telefon. Codul de activare a fost trimis prin SMS.", "1");
        }
        if (d.Contacts.Any(c => string.Equals(c.Email?.Trim(), b.Email.Trim(), StringComparison.OrdinalIgnoreCase)))
            throw new ApiError(400, "Adresa de e-mail este deja folosita.", "3");

        string code;
        do code = RandomNumberGenerator.GetString(CodeChars, 6);
        while (d.Contacts.Any(c => string.Equals(c.KeyCode, code, StringComparison.OrdinalIgnoreCase)));
        var contact = new Contact
        {
            PublicKey = Guid.NewGuid(), FirstName = b.FirstName.Trim(), LastName = b.LastName.Trim(), Email = b.Email.Trim(),
            MobilePhone = Digits(b.MobilePhone), BirthDate = b.BirthDate, Gender = b.Gender, KeyCode = code,
            ContactCode = $"C{d.Contacts.Count + 1000:D6}"
        };
        d.Contacts.Add(contact);
        Console.WriteLine($"Registered {contact.FirstName} {contact.LastName} <{contact.Email}> as {contact.PublicKey}");
        Sms(contact);
    });

    public object[] UnreadSurveys(Guid key) => L(() => d.Surveys.Where(s => s.ContactKey == key && !s.IsRead)
        .OrderBy(s => s.ID).Select(s => (object)new { s.ID, s.IsEmployeeSurvey, ContactBaseKey = s.ContactKey }).ToArray());

    public void SetSurveyRead(Guid key, int id) => L(() =>
    {
        var s = d.Surveys.FirstOrDefault(x => x.ContactKey == key && x.ID == id) ?? throw NotFound($"Survey {id} of contact {key}");
        s.IsRead = true;
    });

    /// <summary>Answers the number of Static.SendCodeSMSResponse: 2 SmsSended, 1 NumberNotExist, 0 Error.</summary>
    public short SendCode(string phone) => L(() =>
    {
        if (Digits(phone).Length == 0) return (short)0;
        var c = ByPhone(phone);
        if (c == null) { Console.WriteLine($"SMS code asked for unknown phone {phone}"); return (short)1; }
        Sms(c);
        return (short)2;
    });

    public void SetBirthDate(BirthDateBody b) => L(() =>
    {
        var c = Must(b.ContactKey);
        if (!DateTime.TryParseExact(b.BirthDate?.Trim(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out var date) || date > DateTime.Today)
            throw new ApiError(400, $"Data nasterii '{b.BirthDate}' nu este valida.", "BirthDate");
        c.BirthDate = date;
    });

    /// <summary>One random hex token per known phone, the same on every call; null for an unknown phone.</summary>
    public string ExternalToken(string phone) => L(() =>
    {
        var c = ByPhone(phone);
        if (c == null) return null;
        var k = Digits(c.MobilePhone);
        if (!tokens.TryGetValue(k, out var t)) tokens[k] = t = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        return t;
    });

    public bool RemoveAccount(string fullName, string phone) => L(() =>
    {
        var c = ByPhone(phone);
        Console.WriteLine($"Account removal request from '{fullName}', {phone}: {(c == null ? "no such phone" : "recorded for " + c.KeyCode)}");
        if (c == null) return false;
        RemovalRequests.Add((fullName, phone, DateTime.Now));
        return true;
    });

    // ---- applicationsettings, beautyimagecreation ----
    public object AppImage(string name, bool withValue) => L(() =>
    {
        var i = d.ApplicationImages.FirstOrDefault(x => string.Equals(x.ImageName, name?.Trim(), StringComparison.OrdinalIgnoreCase));
        if (i == null) return null;
        return new
        {
            i.ID, i.ImageName, i.ImageExtension, ImageValueBase64 = withValue ? Convert.ToBase64String(i.ImageValue) : null,
            ImageValue = withValue ? i.ImageValue : null, ImageSize = (long)i.ImageValue.Length
        };
    });

    public object[] ImageCategories() => L(() => d.ImageCategories.OrderBy(c => c.Level).ThenBy(c => c.PositionIndex)
        .Select(c => (object)new { c.Id, c.Name, c.ParentId, c.PositionIndex, c.Level }).ToArray());

    static object ImageDto(Image i, bool thumb, bool full) => new
    {
        i.Id, i.Name, i.MobileAppBeautyImageCategoryID, ImageValue = full ? i.ImageValue : null, ImageSize = (long)i.ImageValue.Length,
        ImageThumbnail = thumb ? i.ImageThumbnail : null, ImageValueBase64 = full ? Convert.ToBase64String(i.ImageValue) : null,
        i.ImageExtension
    };

    public object[] ImagesOf(int categoryId) => L(() => d.Images.Where(i => i.MobileAppBeautyImageCategoryID == categoryId)
        .OrderBy(i => i.Id).Select(i => ImageDto(i, false, false)).ToArray());

    public object Image(int id, bool full) => L(() =>
    {
        var i = d.Images.FirstOrDefault(x => x.Id == id);
        return i == null ? null : ImageDto(i, !full, full);
    });

    // ---- beautyservicecontroller, beautycontactcontroller ----
    public object[] ServiceCategories() => L(() => d.ServiceCategories.OrderBy(c => c.PositionIndex)
        .Select(c => (object)new { c.Id, c.Name, c.PositionIndex }).ToArray());

    static object ServiceDto(Service s) => new { s.Id, s.Name, s.SalePriceWithVAT, s.MobileAppBeautyServiceCategoryID, s.LastModifiedOn };

    public object[] Services(int categoryId, DateTime modifiedAfter) => L(() => d.Services
        .Where(s => s.MobileAppBeautyServiceCategoryID == categoryId && s.LastModifiedOn > modifiedAfter)
        .OrderBy(s => s.Name).Select(ServiceDto).ToArray());

    public object[] ServicesNamed(string filter) => L(() => string.IsNullOrWhiteSpace(filter) ? Array.Empty<object>()
        : d.Services.Where(s => s.Name.Contains(filter.Trim(), StringComparison.OrdinalIgnoreCase)).OrderBy(s => s.Name).Select(ServiceDto).ToArray());

    public object CompanyContact() => L(() => new
    {
        d.Company.NewsMessage, d.Company.CompanyName, d.Company.Telephone, d.Company.Email,
        NewsMessageHash = MD5.HashData(Encoding.UTF8.GetBytes(d.Company.NewsMessage ?? ""))
    });

    public object[] Locations() => L(() => d.Locations.OrderBy(l => l.Id)
        .Select(l => (object)new { l.Id, l.Name, l.Telephone, l.Email, l.WorkingHours, l.Address }).ToArray());

    // ---- transactioncontroller ----
    public object[] PointBalance(Guid key, DateTime from, DateTime to) => L(() => d.BonusPoints
        .Where(p => p.ContactKey == key && p.DocumentDate >= from && p.DocumentDate <= to).OrderByDescending(p => p.DocumentDate)
        .Select(p => (object)new { p.PublicKey, p.DocumentDate, p.DocumentNumber, p.PointsNumber }).ToArray());

    /// <summary>Paid = line values less the bill discount; points = the ledger entries carrying the bill's index.</summary>
    public object[] TransactionHistory(Guid key, DateTime from, DateTime to) => L(() => d.Bills
        .Where(b => b.ContactKey == key && b.ClosedOn >= from && b.ClosedOn <= to).OrderByDescending(b => b.ClosedOn)
        .Select(b => (object)new
        {
            b.BillPaymentBaseKey, b.BillIndex, b.ClosedOn, LocationName = d.Locations.FirstOrDefault(l => l.Id == b.LocationId)?.Name,
            PaymentAmountWithVAT = b.Lines.Sum(x => x.OrderValue) - b.BillDiscountAmountWithVAT, b.BillDiscountAmountWithVAT,
            PointsNumber = d.BonusPoints.Where(p => p.ContactKey == key && p.DocumentNumber == b.BillIndex).Sum(p => p.PointsNumber)
        }).ToArray());

    public object[] TransactionDetails(Guid key, Guid bill) => L(() => d.Bills
        .Where(b => b.ContactKey == key && b.BillPaymentBaseKey == bill)
        .SelectMany(b => b.Lines.Select(x => (object)new { b.BillPaymentBaseKey, x.ProductName, x.Quantity, x.OrderValue })).ToArray());

    public int PointsAt(Guid key, DateTime at) => L(() =>
        d.BonusPoints.Where(p => p.ContactKey == key && p.DocumentDate <= at).Sum(p => p.PointsNumber));

    // ---- userevaluation ----
    public object[] ReasonTypes() => L(() => d.EvaluationReasonTypes.OrderBy(r => r.UserEvaluationRoleTypeId).ThenBy(r => r.ID)
        .Select(r => (object)new { r.ID, r.Name, r.UserEvaluationRoleTypeId, IsSelected = false }).ToArray());

    public object[] UnratedVisits(Guid key) => L(() => d.Visits.Where(v => v.ContactKey == key && !v.IsEvaluated)
        .OrderByDescending(v => v.TransactionDate).Select(v =>
        {
            var loc = d.Locations.First(l => l.Id == v.LocationId);
            var op = d.Operators.FirstOrDefault(o => o.UserKey == v.UserKey);
            return (object)new
            {
                UserBaseKey = v.UserKey, ContactBaseKey = v.ContactKey, v.TransactionDate, LocationBaseKey = loc.PublicKey,
                LocationName = loc.Name, UserName = op?.Name, UserPicture = op?.Picture, UserWorkFunctionName = op?.WorkFunctionName,
                IsEvaluated = false
            };
        }).ToArray());

    /// <summary>
    /// Operator cards must match an unrated visit (contact, salon, operator, date to the second);
    /// salon cards (operator key = SalonKey) only need a known salon. Skills must be of the card's
    /// role, stars 0-5. All is checked before anything is marked.
    /// </summary>
    public void Evaluate(EvaluationPost p) => L(() =>
    {
        var c = Must(p.ContactBaseKey);
        if (p.UserEvaluationExtensionPostDtos is not { Count: > 0 }) throw new ApiError(400, "No evaluation was sent.");
        var rated = new List<Visit>();
        foreach (var e in p.UserEvaluationExtensionPostDtos)
        {
            var loc = d.Locations.FirstOrDefault(l => l.PublicKey == e.LocationBaseKey) ?? throw new ApiError(400, $"Unknown salon {e.LocationBaseKey}.");
            short role = (short)(e.UserBaseKey == SalonKey ? 1 : 0);
            if (role == 0)
                rated.Add(d.Visits.FirstOrDefault(v => !v.IsEvaluated && !rated.Contains(v) && v.ContactKey == c.PublicKey
                        && v.UserKey == e.UserBaseKey && v.LocationId == loc.Id && Math.Abs((v.TransactionDate - e.TransactionDate).TotalSeconds) < 1)
                    ?? throw new ApiError(400, $"No unrated visit of {e.UserBaseKey} at {loc.Name} on {e.TransactionDate:s}."));
            foreach (var s in e.UserEvaluationSkillPostDtos ?? new())
            {
                var t = d.EvaluationReasonTypes.FirstOrDefault(r => r.ID == s.UserEvaluationTypeID);
                if (t == null || t.UserEvaluationRoleTypeId != role) throw new ApiError(400, $"Evaluation type {s.UserEvaluationTypeID} is not one of role {role}.");
                if (s.Stars < 0 || s.Stars > 5) throw new ApiError(400, $"Stars must be 0-5, not {s.Stars}.");
            }
        }
        rated.ForEach(v => v.IsEvaluated = true);
        Evaluations.Add(p);
        Console.WriteLine($"Evaluation from {c.KeyCode}: {p.UserEvaluationExtensionPostDtos.Count} cards, {rated.Count} visits rated, message '{p.Message}'");
    });
}
