// Stand-in for the legacy HTTP send endpoint of Firebase Cloud Messaging (POST /fcm/send), which cannot be
// reached here; MyCronJob1 posts to the address in CronJobs:MyCronJob1:FcmSendUrl. Nothing is delivered:
// each message is written to the console and answered as the legacy API does, with one entry in "results"
// for the device token in "to".
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var sent = 0;
app.MapPost("/fcm/send", (JsonObject message) =>
{
    var id = Interlocked.Increment(ref sent);
    Console.WriteLine($"FCM stand-in: message {id} to {message["to"]}: {message.ToJsonString()}");
    return Results.Json(new { multicast_id = id, success = 1, failure = 0, canonical_ids = 0, results = new[] { new { message_id = $"0:{id}%standin" } } });
});
app.Run();
