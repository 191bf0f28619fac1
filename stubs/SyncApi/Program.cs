// Stand-in for two servers that CLMESync calls, which can't be had here: the sync API
// (https://sync-api.example/api/Sync), which checks an account and hands out the SAS for its data
// container, and the web app (https://webapp.example/api/Users), which takes the student list.
// Blob storage itself is Azurite, the account "blobstore" at https://blobstore.example.
// Settings (environment): SYNC_ACCOUNTS "congid:pin[:nolist],..." (nolist: the data SAS may not list
// the container), WEBAPP_TOKEN, BLOB_KEY, PUBLISH_DIR,
// TLS_CERT and TLS_KEY (PEM files).
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json.Linq;

string Setting(string name) => Environment.GetEnvironmentVariable(name) ?? "";

var accounts = Setting("SYNC_ACCOUNTS").Split(',', StringSplitOptions.RemoveEmptyEntries)
    .Select(a => a.Split(':')).ToDictionary(a => a[0]);
var storage = new CloudStorageAccount(new StorageCredentials("blobstore", Setting("BLOB_KEY")),
    new StorageUri(new Uri("https://blobstore.example")), null, null, null);
var blobClient = storage.CreateCloudBlobClient();
var usersByCong = new ConcurrentDictionary<string, JArray>();

// The public containers, readable without a SAS, each filled from its folder under PUBLISH_DIR.
foreach (string name in new[] { "clme-bin", "clme-gui", "clme-schedule", "clme-songs", "clme-studies", "clme-templates" })
{
    var container = blobClient.GetContainerReference(name);
    await container.CreateIfNotExistsAsync(BlobContainerPublicAccessType.Container, null, null);
    string folder = Path.Combine(Setting("PUBLISH_DIR"), name);
    if (Directory.Exists(folder))
    {
        foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
        {
            await container.GetBlockBlobReference(Path.GetRelativePath(folder, file).Replace('\\', '/')).UploadFromFileAsync(file);
        }
    }
    container.Metadata["modified"] = DateTime.UtcNow.ToString("s");
    await container.SetMetadataAsync();
}

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Parse("127.0.0.3"), 443,
    l => l.UseHttps(X509Certificate2.CreateFromPemFile(Setting("TLS_CERT"), Setting("TLS_KEY")))));
var app = builder.Build();

app.MapPost("/api/Sync", async (HttpRequest request) =>
{
    var body = JObject.Parse(await new StreamReader(request.Body).ReadToEndAsync());
    string congid = (string)body["congid"] ?? "";
    string sas = "";
    // A wrong PIN gets no data SAS, which the program reads as invalid credentials.
    if (!(bool)body["nodata"] && accounts.TryGetValue(congid, out string[] account) && account[1] == (string)body["pin"])
    {
        var container = blobClient.GetContainerReference("data-" + congid.ToLowerInvariant());
        await container.CreateIfNotExistsAsync();
        // An account SAS, since the program also reads and sets the container's metadata.
        sas = container.Uri + storage.GetSharedAccessSignature(new SharedAccessAccountPolicy
        {
            Services = SharedAccessAccountServices.Blob,
            ResourceTypes = SharedAccessAccountResourceTypes.Container | SharedAccessAccountResourceTypes.Object,
            Permissions = SharedAccessAccountPermissions.Read | SharedAccessAccountPermissions.Write | SharedAccessAccountPermissions.Delete
                | (account.Length > 2 && account[2] == "nolist" ? 0 : SharedAccessAccountPermissions.List),
            SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddHours(5),
        });
    }
    var expiry = DateTimeOffset.Now.AddHours(4);
    return Results.Json(new
    {
        SASData = sas, ExpiryOffsetData = expiry, ExpiryOffsetBin = expiry, ExpiryOffsetGui = expiry,
        ExpiryOffsetSchedule = expiry, ExpiryOffsetSongs = expiry, ExpiryOffsetStudies = expiry, ExpiryOffsetTemplates = expiry,
    });
});

bool Authorized(HttpRequest request) => request.Headers.Authorization == "Bearer " + Setting("WEBAPP_TOKEN");

// The web app keeps the latest list of each congregation.
app.MapPost("/api/Users", async (HttpRequest request) =>
{
    if (!Authorized(request)) return Results.StatusCode(401);
    var users = JArray.Parse(await new StreamReader(request.Body).ReadToEndAsync());
    foreach (var congregation in users.GroupBy(u => (string)u["CongID"] ?? ""))
    {
        usersByCong[congregation.Key] = new JArray(congregation);
        app.Logger.LogInformation("Users of {CongID}: {Users}", congregation.Key, usersByCong[congregation.Key].ToString(Newtonsoft.Json.Formatting.None));
    }
    return Results.Ok();
});

app.MapGet("/api/Users/{congid}", (HttpRequest request, string congid) =>
    !Authorized(request) ? Results.StatusCode(401)
    : Results.Text(usersByCong.TryGetValue(congid, out var users) ? users.ToString() : "[]", "application/json"));

app.Run();
