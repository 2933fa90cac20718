// Stand-in for the vendor's launcher server, which can't be had: the SOAP service (SelviViaSoap) the launcher
// signs in, syncs and reports through, and the installer downloads. Its settings come from appsettings.json or
// --Name=value arguments (Listen, Certificate, Data, Records, Soap:Login/Password, Download:Login/Password, Company),
// its users, products, versions and installers from the data file. Every call it receives is appended to the Records
// file as a JSON line. A served installer gets a [Setup] section appended that tells the installer stand-in what to
// install: the product, the version for the asked OS and channel, and the Company whose folder the launcher looks in.
// It cannot sign its replies with the vendor's key, so the launcher refuses those it checks.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
var config = builder.Configuration;
string FullPath(string name) => Path.GetFullPath(config[name], AppContext.BaseDirectory);

var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(FullPath("Data")), new JsonSerializerOptions(JsonSerializerDefaults.Web));
var service = new Service(data, FullPath("Records"));
var certificate = LoadOrCreateCertificate(FullPath("Certificate"));
builder.WebHost.ConfigureKestrel(k => k.Listen(IPEndPoint.Parse(config["Listen"]), o => o.UseHttps(certificate)));

var app = builder.Build();

app.Map("/soap", async ctx =>
{
    if (!SignedIn(ctx, config.GetSection("Soap"))) return;
    if (!HttpMethods.IsPost(ctx.Request.Method)) { ctx.Response.StatusCode = 405; return; }

    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
    var document = await XDocument.LoadAsync(ctx.Request.Body, LoadOptions.None, ctx.RequestAborted);
    var request = document.Root?.Element(soap + "Body")?.Elements().FirstOrDefault();
    string op = request?.Name.LocalName;
    object[] members = op != null && op.EndsWith("Request") ? service.Answer(op[..^7], request) : null;
    if (members == null) { ctx.Response.StatusCode = 400; return; }

    var envelope = new XElement(soap + "Envelope", new XElement(soap + "Body",
        new XElement(Service.V + (op[..^7] + "Response"), new XElement(Service.V + "object", members))));
    ctx.Response.ContentType = "text/xml; charset=utf-8";
    await ctx.Response.WriteAsync(envelope.ToString(SaveOptions.DisableFormatting));
});

// The launcher asks for ?key={guid}&action=install|update&OS=..&x86andx64=yes|no[&beta].
app.Map("/download", async ctx =>
{
    var query = ctx.Request.Query;
    service.Record(new JsonObject { ["op"] = "download", ["authorization"] = (string)ctx.Request.Headers.Authorization,
        ["request"] = new JsonObject(query.Select(q => KeyValuePair.Create(q.Key, (JsonNode)(string)q.Value))) });
    if (!SignedIn(ctx, config.GetSection("Download"))) return;

    string file = service.Installer(query["key"], query["action"]);
    if (file == null || !File.Exists(file = Path.GetFullPath(file, AppContext.BaseDirectory))) { ctx.Response.StatusCode = 404; return; }
    byte[] setup = Encoding.UTF8.GetBytes(service.Setup(query["key"], query["OS"], query.ContainsKey("beta"), config["Company"]));
    await Results.Bytes([.. File.ReadAllBytes(file), .. setup], "application/octet-stream", Path.GetFileName(file)).ExecuteAsync(ctx);
});

app.Run();

// Basic authentication; without the right credentials the client gets a 401 challenge.
static bool SignedIn(HttpContext ctx, IConfigurationSection expected)
{
    string header = ctx.Request.Headers.Authorization;
    if (header == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(expected["Login"] + ":" + expected["Password"])))
        return true;
    ctx.Response.StatusCode = 401;
    ctx.Response.Headers.WWWAuthenticate = $"Basic realm=\"{expected.Key}\"";
    return false;
}

// A self-signed CN=localhost certificate with CA:TRUE, made on first start; its PEM goes beside it (.crt) for
// whoever has to trust it.
static X509Certificate2 LoadOrCreateCertificate(string path)
{
    if (!File.Exists(path))
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        names.AddIpAddress(IPAddress.Loopback);
        var keyId = new X509SubjectKeyIdentifierExtension(request.PublicKey, false);
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        request.CertificateExtensions.Add(keyId);
        request.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromSubjectKeyIdentifier(keyId));
        request.CertificateExtensions.Add(names.Build());
        using var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, made.Export(X509ContentType.Pfx));
    }
    var certificate = X509CertificateLoader.LoadPkcs12FromFile(path, null);
    File.WriteAllText(Path.ChangeExtension(path, ".crt"), certificate.ExportCertificatePem());
    return certificate;
}

sealed class Service(Data data, string records)
{
    public static readonly XNamespace V = "https://software-vendor.example", L = "https://launcher-service.example";
    private readonly Lock _gate = new();
    private readonly List<string> _keys = [];
    private readonly Dictionary<string, User> _stamps = data.Users.SelectMany(u => (u.Stamps ?? []).Select(s => (s, u))).ToDictionary(x => x.s, x => x.u);
    private readonly HashSet<string> _devicesWithData = [];

    /// <summary>The members of the reply's object, in the contract's order; null for an unknown operation.</summary>
    public object[] Answer(string op, XElement request)
    {
        lock (_gate)
        {
            var record = new JsonObject { ["op"] = op, ["request"] = ToJson(request) };
            try { return Answer(op, request, record); }
            finally { Record(record); }
        }
    }

    private object[] Answer(string op, XElement request, JsonObject record)
    {
        string Arg(string name) => (string)request.Element(V + name);
        var auth = request.Element(V + "auth") ?? request.Element(V + "object");
        string os = (string)auth?.Element(L + "os");
        var user = _stamps.GetValueOrDefault((string)auth?.Element(L + "stamp") ?? "");
        bool beta = Arg("checkBeta") == "true";

        switch (op)
        {
            case "key":
                string key = RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", 32);
                _keys.Add(key);
                if (_keys.Count > 16) _keys.RemoveAt(0);
                return [M("key", key)];
            case "authenticate":
                var credentials = Decrypt(Arg("value"), Arg("key"));
                record["credentials"] = credentials?.DeepClone();
                if (credentials == null) return [Error("WrongRequest")];
                user = data.Users.FirstOrDefault(u => u.Email.Equals((string)credentials["email"], StringComparison.OrdinalIgnoreCase) && u.Password == (string)credentials["password"]);
                if (user == null) return [Error("InvalidUserNamePassword")];
                if (!user.Devices.Contains(Arg("hwid")) && user.Devices.Count >= user.MaxDevices) return [Error("OverHwidLimit")];
                user.Devices.Add(Arg("hwid"));
                string stamp = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                _stamps[stamp] = user;
                return [M("stamp", stamp)];
            case "lastVersion":
                string version = Version(Product(Arg("productGuid")), Arg("os"), beta);
                return version == null ? [Error("UnknownProduct")] : [M("version", version)];
            case "license":
                return [M("userId", user?.Id ?? 0), Error(user == null ? "AuthorizeError" : "NoLicense")];
            case "error":
            case "appAnalytics":
                return [];
            case "deviceData":
                _devicesWithData.Add((string)request.Element(V + "deviceData")?.Element(L + "hash") ?? "");
                return [];
            case "launcherAnalytics":
                return [M("sendDeviceData", !_devicesWithData.Contains(Arg("deviceHash") ?? ""))];
        }
        if (user == null)
            return op is "authorize" or "products" or "account" ? [Error("AuthorizeError")] : null;
        return op switch
        {
            "authorize" => [],
            "products" => [M("products", data.Products.Select(p => ProductElement(p, user.Licences.GetValueOrDefault(p.Guid) ?? new Licence(), os, beta)))],
            "account" => [M("userData", M("isUserNorritro", user.IsUserNorritro), M("settingsFolder", user.SettingsFolder), M("username", user.Username))],
            _ => null
        };
    }

    /// <summary>The installer file of a product for an action (install, update), or null.</summary>
    public string Installer(string key, string action) => Product(key)?.Files.GetValueOrDefault(action ?? "");

    /// <summary>The [Setup] section appended to a product's installer, read by the installer stand-in.</summary>
    public string Setup(string key, string os, bool beta, string company)
    {
        var p = Product(key);
        return $"\n[Setup]\nAppId={p.Guid.ToString().ToUpper()}\nAppName={p.Name}\nAppVersion={Version(p, os, beta)}\nCompany={company}\nFolder={p.Folder}\nExe={p.Exe}\n";
    }

    public void Record(JsonObject record)
    {
        lock (_gate)
        {
            record["time"] = DateTime.Now.ToString("O");
            Directory.CreateDirectory(Path.GetDirectoryName(records));
            File.AppendAllText(records, record.ToJsonString() + Environment.NewLine);
        }
    }

    private Product Product(string guid) => Guid.TryParse(guid, out var g) ? data.Products.FirstOrDefault(p => p.Guid == g) : null;

    private static string Version(Product product, string os, bool beta) =>
        product != null && product.Versions.TryGetValue(os ?? "", out var v) ? v.GetValueOrDefault(beta ? "beta" : "release") : null;

    // The credentials JSON is encrypted (AES-CBC) with the UTF-8 bytes of a key this service gave out and the hex IV.
    private JsonNode Decrypt(string value, string iv)
    {
        foreach (string key in _keys.AsEnumerable().Reverse())
        {
            try
            {
                using var aes = Aes.Create();
                aes.Key = Encoding.UTF8.GetBytes(key);
                var json = JsonNode.Parse(aes.DecryptCbc(Convert.FromBase64String(value), Convert.FromHexString(iv)));
                _keys.Remove(key);
                return json;
            }
            catch (Exception) { }
        }
        return null;
    }

    private static XElement ProductElement(Product p, Licence l, string os, bool beta) => M("product", M("daysLeft", l.DaysLeft),
        M("guid", p.Guid.ToString("N").ToUpper()), M("hadLicense", l.HadLicense), M("hasLicense", l.HasLicense), M("hasTrial", l.HasTrial),
        M("lastVersion", Version(p, os, beta)));

    private static XElement M(string name, params object[] content) => content?.Any(c => c != null) == true ? new XElement(L + name, content) : null;
    private static XElement Error(string code) => M("errorMessage", M("ErrorType", code));
    private static JsonNode ToJson(XElement e) => e.HasElements
        ? new JsonObject(e.Elements().GroupBy(c => c.Name.LocalName).Select(c => KeyValuePair.Create(c.Key, ToJson(c.Last()))))
        : JsonValue.Create(e.Value);
}

sealed record Data(List<Product> Products, List<User> Users);
sealed record Product(Guid Guid, string Name, string Folder, string Exe, Dictionary<string, Dictionary<string, string>> Versions, Dictionary<string, string> Files);
sealed record Licence(bool HasLicense = false, bool HadLicense = false, bool HasTrial = false, int DaysLeft = 0);
sealed record User(int Id, string Email, string Password, string Username, string SettingsFolder, bool IsUserNorritro, int MaxDevices,
    List<string> Stamps, Dictionary<Guid, Licence> Licences)
{
    public HashSet<string> Devices { get; } = [];
}
