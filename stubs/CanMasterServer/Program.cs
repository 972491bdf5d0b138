// Stand-in for the maker's CAN Master web API, which cannot be had here: it serves every call that
// the CAN Master Config Tool makes (shared/notes/server-contract.md), plus login, send-OTP,
// forgot-password, the uploaded signal files and the auto-update XML.
//
// Start:  dotnet run --project stubs/CanMasterServer -- --urls http://127.0.0.1:5080
//
// The data lives in memory only, seeded at start from seed.json beside this file. There is no mail
// server: send-OTP writes the code to the console log. Every /api call except login, send-OTP and
// forgot-password needs "Authorization: Bearer <token>" with a token issued by login. Errors are
// always a JSON body {"Error":"..."} with a 4xx/5xx status. Paths match case-insensitively and a
// trailing "/" is optional. JSON property names are written exactly as the client's classes name
// them (no camel-casing), and dates are UTC with a "Z" suffix.

using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.Services.ConfigureHttpJsonOptions(options =>
{
    options.SerializerOptions.PropertyNamingPolicy = null;
    options.SerializerOptions.NumberHandling = JsonNumberHandling.AllowReadingFromString;
});

var app = builder.Build();
var log = app.Logger;
var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

// Every failure answers {"Error":"..."}: unhandled exceptions, unknown routes, unreadable bodies.
app.UseExceptionHandler(errorApp => errorApp.Run(async context =>
{
    context.Response.StatusCode = StatusCodes.Status500InternalServerError;
    await context.Response.WriteAsJsonAsync(new { Error = "Internal server error" });
}));
app.UseStatusCodePages(async statusContext =>
{
    HttpResponse response = statusContext.HttpContext.Response;
    string reason = response.StatusCode switch
    {
        400 => "Bad request: the body is missing or is not the expected JSON",
        404 => "Not found",
        405 => "Method not allowed",
        415 => "Unsupported content type",
        _ => "HTTP " + response.StatusCode
    };
    await response.WriteAsJsonAsync(new { Error = reason });
});

// ---------------------------------------------------------------------------------------------
// Account: login, send-OTP and forgot-password need no token; logout does.
// ---------------------------------------------------------------------------------------------
RouteGroupBuilder open = app.MapGroup("/api");
RouteGroupBuilder api = app.MapGroup("/api").AddEndpointFilter(async (context, next) =>
{
    User user = store.UserForToken(context.HttpContext.Request.Headers.Authorization.ToString());
    if (user == null)
    {
        return Error(StatusCodes.Status401Unauthorized, "Unauthorized: log in first");
    }
    context.HttpContext.Items[nameof(User)] = user;
    return await next(context);
});

open.MapPost("/Account/Login", (LoginRequest request) =>
{
    lock (store)
    {
        User user = store.FindUser(request.Email);
        if (user == null || user.Password != request.Password)
        {
            return Error(StatusCodes.Status401Unauthorized, "Invalid email or password");
        }
        if (request.ProductId.HasValue && !user.Products.Contains(request.ProductId.Value))
        {
            return Error(StatusCodes.Status403Forbidden, "Access Denied");
        }

        Session session = store.IssueToken(user);
        log.LogInformation("Login {Email} (product {ProductId}, details {Details})", user.Email, request.ProductId, request.OtherDetails);
        return Results.Ok(new
        {
            user.RoleId,
            user.Email,
            user.UserName,
            session.Token,
            Products = user.Products,
            Status = "Success",
            Message = "Login successful",
            LocalSessionExpiryTime = session.ExpiresUtc
        });
    }
});

open.MapPost("/Account/SendOTP", (SendOtpRequest request) =>
{
    lock (store)
    {
        User user = store.FindUser(request.Email);
        if (user == null)
        {
            return Error(StatusCodes.Status404NotFound, "No user with this email");
        }

        string code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
        store.Otps[user.Email] = new Otp(code, DateTime.UtcNow.AddMinutes(Store.OtpMinutes));
        log.LogWarning("OTP for {Email} (type {OtpType}): {Code} (valid {Minutes} minutes; no mail server, so it is logged here)",
            user.Email, request.OTPType, code, Store.OtpMinutes);
        return Results.Ok(new { Status = "Success", Message = "Verification Code is sent to your email" });
    }
});

open.MapPost("/Account/ForgotPassword", (ForgotPasswordRequest request) =>
{
    lock (store)
    {
        User user = store.FindUser(request.Email);
        if (user == null)
        {
            return Error(StatusCodes.Status404NotFound, "No user with this email");
        }
        if (!store.Otps.TryGetValue(user.Email, out Otp otp) || otp.ExpiresUtc < DateTime.UtcNow || otp.Code != request.OTPCode?.Trim())
        {
            return Error(StatusCodes.Status400BadRequest, "Invalid or expired verification code");
        }
        if (string.IsNullOrWhiteSpace(request.NewPassword))
        {
            return Error(StatusCodes.Status400BadRequest, "The new password is empty");
        }

        user.Password = request.NewPassword;
        store.Otps.Remove(user.Email);
        store.RevokeTokens(user);
        log.LogInformation("Password changed for {Email}", user.Email);
        return Results.Ok(new { Status = "Success", Message = "Password changed" });
    }
});

api.MapPost("/Account/Logout", (HttpContext context, LogoutRequest request) =>
{
    lock (store)
    {
        User user = CurrentUser(context);
        store.Sessions.Remove(Store.BearerToken(context.Request.Headers.Authorization.ToString()));
        user.LastLogoutUtc = DateTime.UtcNow;
        user.LastLogoutDetails = request.OtherDetails;
        log.LogInformation("Logout {Email} (product {ProductId}, details {Details})", user.Email, request.ProductId, request.OtherDetails);
        return Results.Ok(new { Status = "Success", Message = "Logged out" });
    }
});

api.MapPost("/Product/ConnectivityStatus", (HttpContext context, ConnectivityRequest request) =>
{
    lock (store)
    {
        User user = CurrentUser(context);
        if (!user.Products.Contains(request.ProductId))
        {
            return Error(StatusCodes.Status403Forbidden, "Access Denied");
        }
        user.ProductConnected = request.Status;
        user.ProductStatusChangedUtc = DateTime.UtcNow;
        log.LogInformation("Product {ProductId} of {Email} is now {State}", request.ProductId, user.Email, request.Status ? "connected" : "disconnected");
        return Results.Ok(new { Status = "Success", request.ProductId, Connected = request.Status, ChangedAt = user.ProductStatusChangedUtc });
    }
});

// ---------------------------------------------------------------------------------------------
// Vehicles. {mode} is the client's enAccessMode: "Export" or "Import".
// ---------------------------------------------------------------------------------------------
api.MapGet("/Vehicle/Makes/{mode}", (string mode) =>
{
    if (!IsAccessMode(mode))
    {
        return Error(StatusCodes.Status400BadRequest, "Unknown access mode: " + mode);
    }
    lock (store)
    {
        return Results.Ok(new { getMakeNames = store.Makes.Select(m => new { id = m.Id, make = m.Make }).ToList() });
    }
});

api.MapGet("/Vehicle/Models/{mode}/{makeId:int?}", (string mode, int? makeId) =>
{
    if (!IsAccessMode(mode))
    {
        return Error(StatusCodes.Status400BadRequest, "Unknown access mode: " + mode);
    }
    lock (store)
    {
        if (makeId.HasValue && !store.Makes.Any(m => m.Id == makeId))
        {
            return Error(StatusCodes.Status404NotFound, "No car make with id " + makeId);
        }
        var models = store.Models
            .Where(m => makeId == null || m.MakeId == makeId)
            .Select(m => new { id = m.Id, model = m.Model, makeId = m.MakeId })
            .ToList();
        return Results.Ok(new { getModelNames = models });
    }
});

api.MapPost("/Vehicle/AddModel", (AddModelRequest request) =>
{
    string name = request.Model?.Trim();
    if (string.IsNullOrEmpty(name))
    {
        return Error(StatusCodes.Status400BadRequest, "The model name is empty");
    }
    lock (store)
    {
        if (!store.Makes.Any(m => m.Id == request.CarMakeId))
        {
            return Error(StatusCodes.Status404NotFound, "No car make with id " + request.CarMakeId);
        }
        if (store.Models.Any(m => m.MakeId == request.CarMakeId && string.Equals(m.Model, name, StringComparison.OrdinalIgnoreCase)))
        {
            return Error(StatusCodes.Status409Conflict, "Model already exists for this make");
        }

        var model = new CarModel { Id = store.Models.Select(m => m.Id).DefaultIfEmpty(0).Max() + 1, Model = name, MakeId = request.CarMakeId };
        store.Models.Add(model);
        log.LogInformation("Added model {Id} '{Model}' to make {MakeId}", model.Id, model.Model, model.MakeId);
        return Results.Ok(new { CarModel = model.Model, CarModelId = model.Id, CarMakeId = model.MakeId });
    }
});

api.MapPost("/Vehicle/AddCanIds", (VehicleCanIdsRequest request) =>
{
    lock (store)
    {
        if (!store.Models.Any(m => m.Id == request.CarModelId))
        {
            return Error(StatusCodes.Status404NotFound, "No car model with id " + request.CarModelId);
        }
        if (!store.CanIds.TryGetValue(request.CarModelId, out SortedSet<string> ids))
        {
            ids = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            store.CanIds[request.CarModelId] = ids;
        }
        foreach (string id in request.CanIds ?? new List<string>())
        {
            if (!string.IsNullOrWhiteSpace(id))
            {
                ids.Add(id.Trim().ToUpperInvariant());
            }
        }
        return Results.Ok(new { request.CarModelId, CanIds = ids.ToList() });
    }
});

// ---------------------------------------------------------------------------------------------
// Signals. Saving a report is three calls: file record (E7), upload (E8), report (E9).
// ---------------------------------------------------------------------------------------------
api.MapGet("/Signal/Types/{mode}/{modelId:int?}", (string mode, int? modelId) =>
{
    if (!IsAccessMode(mode))
    {
        return Error(StatusCodes.Status400BadRequest, "Unknown access mode: " + mode);
    }
    lock (store)
    {
        if (modelId.HasValue && !store.Models.Any(m => m.Id == modelId))
        {
            return Error(StatusCodes.Status404NotFound, "No car model with id " + modelId);
        }
        // With a model id: only the types that have reports for that model (what "Fetch signal" can fetch).
        var types = store.SignalTypes
            .Where(t => modelId == null || store.Reports.Any(r => r.CarModelId == modelId && r.SignalTypeId == t.Id))
            .Select(t => new { id = t.Id, name = t.Name })
            .ToList();
        return Results.Ok(new { getSignalTypeNames = types });
    }
});

api.MapPost("/Signal/AddFileRecord", (HttpContext context, SignalFileRecord record) =>
{
    if (record.CanSource != "CAN-V" && record.CanSource != "CAN-D")
    {
        return Error(StatusCodes.Status400BadRequest, "CanSource must be CAN-V or CAN-D");
    }
    if (record.Format != "STD" && record.Format != "EXT")
    {
        return Error(StatusCodes.Status400BadRequest, "Format must be STD or EXT");
    }
    if (record.MessageId < 0 || record.DataBytes().Any(b => b < 0 || b > 255))
    {
        return Error(StatusCodes.Status400BadRequest, "MessageId must not be negative and every mask, trigger and logic value must be 0..255");
    }
    lock (store)
    {
        record.Id = store.FileRecords.Count + 1;
        record.CreatedBy = CurrentUser(context).Email;
        record.CreatedUtc = DateTime.UtcNow;
        store.FileRecords.Add(record);
        return Results.Ok(new { record.Id });
    }
});

api.MapPost("/Signal/UploadFile", async (HttpContext context) =>
{
    if (!context.Request.HasFormContentType)
    {
        return Error(StatusCodes.Status400BadRequest, "Expected a multipart/form-data body");
    }
    IFormCollection form = await context.Request.ReadFormAsync();
    IReadOnlyList<IFormFile> files = form.Files.GetFiles("ListFiles");
    if (files.Count == 0)
    {
        return Error(StatusCodes.Status400BadRequest, "No file in the form part named ListFiles");
    }

    var stored = new List<StoredFile>();
    foreach (IFormFile file in files)
    {
        using var buffer = new MemoryStream();
        await file.CopyToAsync(buffer);
        // The client always names the file SR0.xml, so the stored name is made unique here.
        string baseName = Path.GetFileNameWithoutExtension(file.FileName);
        baseName = new string(baseName.Where(c => char.IsAsciiLetterOrDigit(c) || c == '-' || c == '_').ToArray());
        string extension = Path.GetExtension(file.FileName).ToLowerInvariant() == ".xml" ? ".xml" : ".bin";
        string name = $"{(baseName.Length > 0 ? baseName : "file")}_{Guid.NewGuid():N}{extension}";
        stored.Add(new StoredFile(name, file.FileName, buffer.ToArray(), CurrentUser(context).Email, DateTime.UtcNow));
    }
    lock (store)
    {
        foreach (StoredFile file in stored)
        {
            store.Files[file.Name] = file;
        }
    }
    return Results.Ok(new { listFileResponse = stored.Select(f => new { FileName = f.Name, FileSize = f.Content.LongLength }).ToList() });
});

api.MapPost("/Signal/AddReport", (HttpContext context, AddReportRequest request) =>
{
    lock (store)
    {
        if (request.fileName == null || !store.Files.ContainsKey(request.fileName))
        {
            return Error(StatusCodes.Status400BadRequest, "No uploaded file named " + request.fileName);
        }
        if (store.Reports.Any(r => string.Equals(r.FileName, request.fileName, StringComparison.OrdinalIgnoreCase)))
        {
            return Error(StatusCodes.Status409Conflict, "The file " + request.fileName + " already belongs to a report");
        }
        if (!store.FileRecords.Any(f => f.Id == request.signalFileRecordId))
        {
            return Error(StatusCodes.Status400BadRequest, "No signal file record with id " + request.signalFileRecordId);
        }
        CarModel model = store.Models.FirstOrDefault(m => m.Id == request.carModelId);
        if (model == null || model.MakeId != request.carMakeId)
        {
            return Error(StatusCodes.Status400BadRequest, $"No car model {request.carModelId} of make {request.carMakeId}");
        }
        if (!store.SignalTypes.Any(t => t.Id == request.signalTypeId))
        {
            return Error(StatusCodes.Status400BadRequest, "No signal type with id " + request.signalTypeId);
        }

        var report = new SignalReport
        {
            Id = store.Reports.Count + 1,
            Request = request,
            FileName = store.Files[request.fileName].Name,
            CarModelId = request.carModelId,
            SignalTypeId = request.signalTypeId,
            CreatedBy = CurrentUser(context).Email,
            DateUtc = DateTime.UtcNow
        };
        store.Reports.Add(report);
        log.LogInformation("Signal report {Id}: file {File}, model {Model}, type {Type}", report.Id, report.FileName, report.CarModelId, report.SignalTypeId);
        return Results.Ok(new { report.Id, Status = "Success" });
    }
});

api.MapPost("/Signal/Reports", (HttpContext context, ReportQuery query) =>
{
    int page = Math.Max(query.page, 1);
    List<Dictionary<string, JsonElement>> filters = query.filterBy ?? new List<Dictionary<string, JsonElement>>();
    string filesBase = $"{context.Request.Scheme}://{context.Request.Host}/files/";
    lock (store)
    {
        // Each filterBy entry is a set of conditions that must all hold; a report matching any entry is listed.
        List<SignalReport> matching = store.Reports
            .Where(r => filters.Count == 0 || filters.Any(f => Matches(r, f)))
            .OrderByDescending(r => r.DateUtc)
            .ThenByDescending(r => r.Id)
            .ToList();
        int size = query.size > 0 ? query.size : Math.Max(matching.Count, 1);
        var items = matching.Skip((page - 1) * size).Take(size).Select(r => new
        {
            r.Id,
            r.FileName,
            FileURL = filesBase + Uri.EscapeDataString(r.FileName),
            BaudRate = r.Request.baudRate,
            r.IsVerified,
            Status = r.IsVerified ? "Verified" : "Not Verified",
            CANConnection = r.Request.canConnection,
            Description = r.Request.description,
            SignalTypeName = store.SignalTypes.First(t => t.Id == r.SignalTypeId).Name,
            Year = r.Request.year,
            Date = r.DateUtc,
            CarMakeId = r.Request.carMakeId,
            CarModelId = r.CarModelId,
            SignalTypeId = r.SignalTypeId
        }).ToList();
        return Results.Ok(new { SignalReports = items, pageNumber = page, pageSize = size, totalRecords = (long)matching.Count });
    }
});

// ---------------------------------------------------------------------------------------------
// Unauthenticated: the uploaded files (the listing's FileURL) and the auto-update description.
// ---------------------------------------------------------------------------------------------
app.MapGet("/files/{name}", (string name) =>
{
    lock (store)
    {
        if (!store.Files.TryGetValue(name, out StoredFile file))
        {
            return Error(StatusCodes.Status404NotFound, "No file named " + name);
        }
        string contentType = name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "application/xml" : "application/octet-stream";
        return Results.Bytes(file.Content, contentType);
    }
});

app.MapGet("/update.xml", (HttpContext context) =>
{
    // AutoUpdateHelper reads /item/version; AutoUpdater.NET also reads url and mandatory.
    // A relative download url in seed.json is taken relative to this server.
    var baseUrl = new Uri($"{context.Request.Scheme}://{context.Request.Host}/");
    var item = new XElement("item",
        new XElement("version", store.Update.Version),
        new XElement("url", new Uri(baseUrl, store.Update.Url).AbsoluteUri),
        new XElement("mandatory", store.Update.Mandatory ? "true" : "false"));
    return Results.Text("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + item, "application/xml");
});

log.LogInformation("Seeded {Users} users, {Makes} makes, {Models} models, {Types} signal types", store.Users.Count, store.Makes.Count, store.Models.Count, store.SignalTypes.Count);
app.Run();

static IResult Error(int statusCode, string message)
{
    return Results.Json(new { Error = message }, statusCode: statusCode);
}

static User CurrentUser(HttpContext context)
{
    return (User)context.Items[nameof(User)];
}

static bool IsAccessMode(string mode)
{
    return string.Equals(mode, "Export", StringComparison.OrdinalIgnoreCase) || string.Equals(mode, "Import", StringComparison.OrdinalIgnoreCase);
}

static bool Matches(SignalReport report, Dictionary<string, JsonElement> filter)
{
    foreach (KeyValuePair<string, JsonElement> condition in filter)
    {
        string value = condition.Value.ValueKind == JsonValueKind.Null ? "" : condition.Value.ToString();
        if (string.IsNullOrWhiteSpace(value))
        {
            continue;
        }
        if (condition.Key.Equals("carModelId", StringComparison.OrdinalIgnoreCase) && value != report.CarModelId.ToString())
        {
            return false;
        }
        if (condition.Key.Equals("signalTypeId", StringComparison.OrdinalIgnoreCase) && value != report.SignalTypeId.ToString())
        {
            return false;
        }
    }
    return true;
}

// ---------------------------------------------------------------------------------------------
// Data
// ---------------------------------------------------------------------------------------------
class Store
{
    public const int OtpMinutes = 10;
    public const int SessionDays = 5;

    public List<User> Users { get; set; } = new();
    public List<CarMake> Makes { get; set; } = new();
    public List<CarModel> Models { get; set; } = new();
    public List<SignalTypeItem> SignalTypes { get; set; } = new();
    public UpdateInfo Update { get; set; } = new();

    [JsonIgnore] public Dictionary<string, Session> Sessions { get; } = new();
    [JsonIgnore] public Dictionary<string, Otp> Otps { get; } = new(StringComparer.OrdinalIgnoreCase);
    [JsonIgnore] public List<SignalFileRecord> FileRecords { get; } = new();
    [JsonIgnore] public Dictionary<string, StoredFile> Files { get; } = new(StringComparer.OrdinalIgnoreCase);
    [JsonIgnore] public List<SignalReport> Reports { get; } = new();
    [JsonIgnore] public Dictionary<int, SortedSet<string>> CanIds { get; } = new();

    public static Store Load(string seedPath)
    {
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        return JsonSerializer.Deserialize<Store>(File.ReadAllText(seedPath), options);
    }

    public User FindUser(string email)
    {
        return Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
    }

    public Session IssueToken(User user)
    {
        var session = new Session(Convert.ToHexString(RandomNumberGenerator.GetBytes(32)), user, DateTime.UtcNow.AddDays(SessionDays));
        Sessions[session.Token] = session;
        return session;
    }

    public void RevokeTokens(User user)
    {
        foreach (string token in Sessions.Where(s => s.Value.User == user).Select(s => s.Key).ToList())
        {
            Sessions.Remove(token);
        }
    }

    public User UserForToken(string authorizationHeader)
    {
        string token = BearerToken(authorizationHeader);
        lock (this)
        {
            if (token.Length == 0 || !Sessions.TryGetValue(token, out Session session))
            {
                return null;
            }
            if (session.ExpiresUtc < DateTime.UtcNow)
            {
                Sessions.Remove(token);
                return null;
            }
            return session.User;
        }
    }

    public static string BearerToken(string authorizationHeader)
    {
        const string prefix = "Bearer ";
        return authorizationHeader != null && authorizationHeader.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
            ? authorizationHeader.Substring(prefix.Length).Trim()
            : "";
    }
}

class User
{
    public string Email { get; set; }
    public string Password { get; set; }
    public string UserName { get; set; }
    public int RoleId { get; set; }
    public List<int> Products { get; set; } = new();

    public bool? ProductConnected { get; set; }
    public DateTime? ProductStatusChangedUtc { get; set; }
    public DateTime? LastLogoutUtc { get; set; }
    public string LastLogoutDetails { get; set; }
}

class CarMake
{
    public int Id { get; set; }
    public string Make { get; set; }
}

class CarModel
{
    public int Id { get; set; }
    public string Model { get; set; }
    public int MakeId { get; set; }
}

class SignalTypeItem
{
    public int Id { get; set; }
    public string Name { get; set; }
}

class UpdateInfo
{
    public string Version { get; set; } = "1.0.0.0";
    public string Url { get; set; } = "downloads/setup.exe";
    public bool Mandatory { get; set; }
}

record Session(string Token, User User, DateTime ExpiresUtc);

record Otp(string Code, DateTime ExpiresUtc);

record StoredFile(string Name, string OriginalName, byte[] Content, string UploadedBy, DateTime UploadedUtc);

class SignalReport
{
    public int Id { get; set; }
    public AddReportRequest Request { get; set; }
    public string FileName { get; set; }
    public int CarModelId { get; set; }
    public int SignalTypeId { get; set; }
    public bool IsVerified { get; set; }
    public string CreatedBy { get; set; }
    public DateTime DateUtc { get; set; }
}

// ---------------------------------------------------------------------------------------------
// Request bodies, named as the client sends them (src/Models/, notes E6-E13)
// ---------------------------------------------------------------------------------------------
record LoginRequest(string Email, string Password, int? ProductId, string OtherDetails);

record SendOtpRequest(string Email, int OTPType);

record ForgotPasswordRequest(string Email, string NewPassword, string OTPCode);

record LogoutRequest(int? ProductId, string OtherDetails);

record ConnectivityRequest(int ProductId, bool Status);

record AddModelRequest(int CarModelId, int CarMakeId, string Model, bool isActive);

record VehicleCanIdsRequest(int CarModelId, List<string> CanIds);

record ReportQuery(int page, int size, List<Dictionary<string, JsonElement>> filterBy);

record AddReportRequest(
    string fileSize, string fileName, int carMakeId, int carModelId, int signalTypeId, int? year,
    string note1, string note2, string note3, string note4, string canConnection, string serialKey,
    string ipAddress, string baudRate, string registration, string description, int signalFileRecordId);

class SignalFileRecord
{
    public int Id { get; set; }
    public string CanSource { get; set; }
    public string Format { get; set; }
    public long MessageId { get; set; }
    public int Mask0 { get; set; }
    public int Mask1 { get; set; }
    public int Mask2 { get; set; }
    public int Mask3 { get; set; }
    public int Mask4 { get; set; }
    public int Mask5 { get; set; }
    public int Mask6 { get; set; }
    public int Mask7 { get; set; }
    public int Trigger0 { get; set; }
    public int Trigger1 { get; set; }
    public int Trigger2 { get; set; }
    public int Trigger3 { get; set; }
    public int Trigger4 { get; set; }
    public int Trigger5 { get; set; }
    public int Trigger6 { get; set; }
    public int Trigger7 { get; set; }
    public int Logic0 { get; set; }
    public int Logic1 { get; set; }
    public int Logic2 { get; set; }
    public int Logic3 { get; set; }
    public int Logic4 { get; set; }
    public int Logic5 { get; set; }
    public int Logic6 { get; set; }
    public int Logic7 { get; set; }
    public string CreatedBy { get; set; }
    public DateTime CreatedUtc { get; set; }

    public IEnumerable<int> DataBytes()
    {
        return new[]
        {
            Mask0, Mask1, Mask2, Mask3, Mask4, Mask5, Mask6, Mask7,
            Trigger0, Trigger1, Trigger2, Trigger3, Trigger4, Trigger5, Trigger6, Trigger7,
            Logic0, Logic1, Logic2, Logic3, Logic4, Logic5, Logic6, Logic7
        };
    }
}
