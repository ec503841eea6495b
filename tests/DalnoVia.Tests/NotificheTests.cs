using System.Net.Http.Json;
using System.Text.Json.Nodes;
using DalnoVia.Models;
using DalnoVia.Models.Evredex_dbcontext;
using DalnoVia.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace DalnoVia.Tests;

/// <summary>
/// ApiFactory with the push job's send address on a receiver of the test's own, which keeps each message
/// it gets and answers as the legacy send endpoint does. The job keeps ApiFactory's yearly schedule: the
/// tests run it by its own DoWork, as its timer does, so no run of the schedule comes in between.
/// </summary>
public class NotificheApi : ApiFactory
{
    public List<JsonObject> Inviati { get; } = new();
    private readonly WebApplication _fcm = WebApplication.Create();

    public NotificheApi()
    {
        _fcm.Urls.Add("http://127.0.0.1:0");
        _fcm.MapPost("/fcm/send", (JsonObject m) =>
        {
            lock (Inviati) Inviati.Add(m);
            return Results.Json(new { success = 1, failure = 0, results = new[] { new { message_id = "0:1" } } });
        });
        _fcm.StartAsync().GetAwaiter().GetResult();
        Settings["CronJobs:MyCronJob1:FcmSendUrl"] = _fcm.Urls.First() + "/fcm/send";
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        _fcm.DisposeAsync().AsTask().Wait();
    }
}

public class NotificheTests : IClassFixture<NotificheApi>
{
    private readonly NotificheApi _api;
    public NotificheTests(NotificheApi api) => _api = api;

    private LORMEDEX_NOTIFICHEDbContext Db() => new(new DbContextOptionsBuilder<LORMEDEX_NOTIFICHEDbContext>()
        .UseSqlServer(_api.Settings["ConnectionStrings:LORMEDEX"]!).Options);

    /// <summary>J3: the device registered for the technician, as the app does after login.</summary>
    private async Task Dispositivo(string tecnico, string device)
    {
        var r = await _api.CreateClient().PostAsync($"/api/Polo/token/add?tokenDevice={device}&token={_api.Token("LORMEDEX", tecnico)}", null);
        Assert.Equal(200, (int)r.StatusCode);
    }

    /// <summary>Only these notifications pending, nothing received yet.</summary>
    private void Notifiche(params (string serial, string tecnico)[] righe)
    {
        using var db = Db();
        db.Database.ExecuteSqlRaw("DELETE FROM PINOTIFI");
        foreach (var (serial, tecnico) in righe)
            db.Database.ExecuteSqlRaw("INSERT INTO PINOTIFI (picodazi, picodtec, piserial) VALUES ('LORMEDEX', {0}, {1})", tecnico, serial);
        lock (_api.Inviati) _api.Inviati.Clear();
    }

    /// <summary>One run of the job the program registers as a hosted service.</summary>
    private Task Giro() => _api.Services.GetServices<IHostedService>().OfType<MyCronJob1>().Single().DoWork(CancellationToken.None);

    private Dictionary<string, DateTime?> Inviate()
    {
        using var db = Db();
        return db.Notif.AsNoTracking().ToDictionary(n => n.piserial!, n => n.pidattim);
    }

    private List<string> Destinatari() { lock (_api.Inviati) return _api.Inviati.Select(m => (string)m["to"]!).Order().ToList(); }

    [Fact]
    public async Task SendMessage_answers_with_the_message_name()
    {
        // The credential file the route reads; the stand-in of FirebaseAdmin never uses it.
        if (!File.Exists("private_key.json"))
            File.WriteAllText("private_key.json", """{"type":"authorized_user","client_id":"t","client_secret":"t","refresh_token":"t"}""");

        var r = await _api.CreateClient().PostAsync("/api/Polo/token/sendMessage?tokenDevice=dev-j4&_title=Prova&_body=Ciao", null);

        Assert.Equal(200, (int)r.StatusCode);
        Assert.StartsWith("projects/", (await r.Content.ReadFromJsonAsync<Token_out>())!.response);
    }

    [Fact]
    public async Task Job_sends_the_pending_notification_to_each_device_and_marks_it()
    {
        await Dispositivo("T01", "dev-a");
        await Dispositivo("T01", "dev-b");
        Notifiche(("0000000001", "T01"));

        await Giro();

        Assert.Equal(new[] { "dev-a", "dev-b" }, Destinatari());
        Assert.NotNull(Inviate()["0000000001"]);
    }

    [Fact]
    public async Task Job_takes_one_notification_a_run_lowest_serial_first_and_marks_one_with_no_device()
    {
        await Dispositivo("T02", "dev-c");
        Notifiche(("0000000012", "T99"), ("0000000011", "T02"));

        await Giro();
        Assert.Equal(new[] { "dev-c" }, Destinatari());
        Assert.NotNull(Inviate()["0000000011"]);
        Assert.Null(Inviate()["0000000012"]);

        await Giro();
        Assert.Equal(new[] { "dev-c" }, Destinatari());
        Assert.NotNull(Inviate()["0000000012"]);
    }

    [Fact]
    public async Task Job_leaves_the_notification_pending_when_a_send_fails()
    {
        await Dispositivo("T03", "dev-d");
        Notifiche(("0000000021", "T03"));
        var config = _api.Services.GetRequiredService<IConfiguration>();
        var indirizzo = config["CronJobs:MyCronJob1:FcmSendUrl"];
        config["CronJobs:MyCronJob1:FcmSendUrl"] = indirizzo + "-guasto";
        try { await Giro(); }
        finally { config["CronJobs:MyCronJob1:FcmSendUrl"] = indirizzo; }

        Assert.Null(Inviate()["0000000021"]);
    }
}
